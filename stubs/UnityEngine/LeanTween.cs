// Stands in for the LeanTween plug-in (Russell Savage): a plain stand-in that really tweens over scaled time with the named ease.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only these four eases exist, while the LeanTween plug-in offers many more curves.
/// </summary>
public enum LeanTweenType { linear, easeInSine, easeOutSine, easeInOutSine }

public class LeanTween {
	enum Kind { Move, MoveLocal, MoveX, MoveY, MoveZ, MoveLocalX, MoveLocalY, MoveLocalZ, RotateX, RotateY, RotateZ, RotateLocal, Scale }

	class Tween {
		public GameObject go;
		public Kind kind;
		public Vector3 to, from, target;   // to: as given; target: the path's end (closest rotation)
		public float time, passed;
		public bool started;
		public LeanTweenType ease;
	}

	static readonly List<Tween> tweens = new List<Tween>();
	static LeanTweenRunner runner;

	public static void cancel(GameObject gameObject) { tweens.RemoveAll(t => ReferenceEquals(t.go, gameObject)); }

	public static bool isTweening(GameObject gameObject) {
		foreach (Tween t in tweens) if (ReferenceEquals(t.go, gameObject) && t.go != null) return true;
		return false;
	}

	public static void move(GameObject gameObject, Vector3 to, float time) { Add(gameObject, Kind.Move, to, time, null); }
	public static void scale(GameObject gameObject, Vector3 to, float time) { Add(gameObject, Kind.Scale, to, time, null); }
	public static void moveLocal(GameObject gameObject, Vector3 to, float time, Hashtable optional) { Add(gameObject, Kind.MoveLocal, to, time, optional); }
	public static void rotateLocal(GameObject gameObject, Vector3 to, float time, Hashtable optional) { Add(gameObject, Kind.RotateLocal, to, time, optional); }
	public static void moveX(GameObject gameObject, float to, float time, Hashtable optional) { Add(gameObject, Kind.MoveX, new Vector3(to, 0f, 0f), time, optional); }
	public static void moveY(GameObject gameObject, float to, float time, Hashtable optional) { Add(gameObject, Kind.MoveY, new Vector3(0f, to, 0f), time, optional); }
	public static void moveZ(GameObject gameObject, float to, float time, Hashtable optional) { Add(gameObject, Kind.MoveZ, new Vector3(0f, 0f, to), time, optional); }
	public static void moveLocalX(GameObject gameObject, float to, float time, Hashtable optional) { Add(gameObject, Kind.MoveLocalX, new Vector3(to, 0f, 0f), time, optional); }
	public static void moveLocalY(GameObject gameObject, float to, float time, Hashtable optional) { Add(gameObject, Kind.MoveLocalY, new Vector3(0f, to, 0f), time, optional); }
	public static void moveLocalZ(GameObject gameObject, float to, float time, Hashtable optional) { Add(gameObject, Kind.MoveLocalZ, new Vector3(0f, 0f, to), time, optional); }
	public static void rotateX(GameObject gameObject, float to, float time, Hashtable optional) { Add(gameObject, Kind.RotateX, new Vector3(to, 0f, 0f), time, optional); }
	public static void rotateY(GameObject gameObject, float to, float time, Hashtable optional) { Add(gameObject, Kind.RotateY, new Vector3(0f, to, 0f), time, optional); }
	public static void rotateZ(GameObject gameObject, float to, float time, Hashtable optional) { Add(gameObject, Kind.RotateZ, new Vector3(0f, 0f, to), time, optional); }

	static void Add(GameObject go, Kind kind, Vector3 to, float time, Hashtable optional) {
		if (go == null) return;
		if (runner == null) {   // first use, or destroyed (Engine.Reset): drop what the old world left
			tweens.Clear();
			GameObject host = new GameObject("~LeanTween");
			Object.DontDestroyOnLoad(host);
			runner = host.AddComponent<LeanTweenRunner>();
		}
		LeanTweenType ease = LeanTweenType.linear;
		// Only the ease key of the option table is read. The plug-in's other options, such as a
		// delay or a completion callback, are ignored here.
		if (optional != null && optional["ease"] is LeanTweenType e) ease = e;
		tweens.Add(new Tween { go = go, kind = kind, to = to, time = time, ease = ease });
	}

	internal static void Advance(float dt) {
		foreach (Tween t in tweens.ToArray()) {
			if (!tweens.Contains(t)) continue;
			if (t.go == null) { tweens.Remove(t); continue; }
			if (!t.started) Begin(t);
			t.passed += dt;
			float r = t.time <= 0f ? 1f : t.passed / t.time;
			if (r >= 1f) { Apply(t, t.to); tweens.Remove(t); continue; }
			float k = Ease(t.ease, r);
			Apply(t, new Vector3(t.from.x + (t.target.x - t.from.x) * k, t.from.y + (t.target.y - t.from.y) * k, t.from.z + (t.target.z - t.from.z) * k));
		}
	}

	static void Begin(Tween t) {
		Transform tr = t.go.transform;
		t.started = true;
		t.target = t.to;
		switch (t.kind) {
			case Kind.Move: case Kind.MoveX: case Kind.MoveY: case Kind.MoveZ: t.from = tr.position; break;
			case Kind.MoveLocal: case Kind.MoveLocalX: case Kind.MoveLocalY: case Kind.MoveLocalZ: t.from = tr.localPosition; break;
			case Kind.Scale: t.from = tr.localScale; break;
			case Kind.RotateLocal:
				t.from = tr.localEulerAngles;
				t.target = new Vector3(ClosestRot(t.from.x, t.to.x), ClosestRot(t.from.y, t.to.y), ClosestRot(t.from.z, t.to.z));
				break;
			default:
				t.from = tr.eulerAngles;
				t.target = new Vector3(ClosestRot(t.from.x, t.to.x), ClosestRot(t.from.y, t.to.y), ClosestRot(t.from.z, t.to.z));
				break;
		}
	}

	static void Apply(Tween t, Vector3 v) {
		Transform tr = t.go.transform;
		Vector3 p;
		switch (t.kind) {
			case Kind.Move: tr.position = v; break;
			case Kind.MoveLocal: tr.localPosition = v; break;
			case Kind.Scale: tr.localScale = v; break;
			case Kind.RotateLocal: tr.localEulerAngles = v; break;
			case Kind.MoveX: p = tr.position; p.x = v.x; tr.position = p; break;
			case Kind.MoveY: p = tr.position; p.y = v.y; tr.position = p; break;
			case Kind.MoveZ: p = tr.position; p.z = v.z; tr.position = p; break;
			case Kind.MoveLocalX: p = tr.localPosition; p.x = v.x; tr.localPosition = p; break;
			case Kind.MoveLocalY: p = tr.localPosition; p.y = v.y; tr.localPosition = p; break;
			case Kind.MoveLocalZ: p = tr.localPosition; p.z = v.z; tr.localPosition = p; break;
			case Kind.RotateX: p = tr.eulerAngles; p.x = v.x; tr.eulerAngles = p; break;
			case Kind.RotateY: p = tr.eulerAngles; p.y = v.y; tr.eulerAngles = p; break;
			case Kind.RotateZ: p = tr.eulerAngles; p.z = v.z; tr.eulerAngles = p; break;
		}
	}

	static float Ease(LeanTweenType ease, float r) {
		const double H = System.Math.PI / 2;
		switch (ease) {
			case LeanTweenType.easeInSine: return (float)(1 - System.Math.Cos(r * H));
			case LeanTweenType.easeOutSine: return (float)System.Math.Sin(r * H);
			case LeanTweenType.easeInOutSine: return (float)(-(System.Math.Cos(System.Math.PI * r) - 1) / 2);
			default: return r;
		}
	}

	// the equivalent of `to` nearest to `from` (as LeanTween turns the short way)
	static float ClosestRot(float from, float to) {
		float minusWhole = to - 360f, plusWhole = to + 360f;
		float d = System.Math.Abs(to - from), dm = System.Math.Abs(minusWhole - from), dp = System.Math.Abs(plusWhole - from);
		if (d <= dm && d <= dp) return to;
		return dm < dp ? minusWhole : plusWhole;
	}
}

// the hidden object whose Update drives every tween
internal class LeanTweenRunner : MonoBehaviour {
	void Update() { LeanTween.Advance(Time.deltaTime); }
}
