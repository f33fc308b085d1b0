// Stands in for the iTween plug-in (Bob Berkebile / Pixelplacement): a plain stand-in holding only ShakeRotation.
using System.Collections.Generic;
using UnityEngine;

public class iTween {
	class Shake {
		public GameObject go;
		public Quaternion rotation;     // restored at the end
		public Vector3 euler, amount;
		public float time, passed;
	}

	static readonly List<Shake> shakes = new List<Shake>();
	static iTweenRunner runner;

	/// <summary>Shakes the rotation randomly within amount (degrees, fading out) for time seconds, then restores it.</summary>
	public static void ShakeRotation(GameObject target, Vector3 amount, float time) {
		if (target == null) return;
		if (runner == null) {
			shakes.Clear();
			GameObject host = new GameObject("~iTween");
			Object.DontDestroyOnLoad(host);
			runner = host.AddComponent<iTweenRunner>();
		}
		Shake s = shakes.Find(x => ReferenceEquals(x.go, target));   // a running shake is replaced; its rest rotation is kept
		if (s == null) {
			s = new Shake { go = target, rotation = target.transform.rotation, euler = target.transform.eulerAngles };
			shakes.Add(s);
		}
		s.amount = amount;
		s.time = time;
		s.passed = 0f;
	}

	internal static void Advance(float dt) {
		foreach (Shake s in shakes.ToArray()) {
			if (s.go == null) { shakes.Remove(s); continue; }
			s.passed += dt;
			Transform t = s.go.transform;
			if (s.passed >= s.time) { t.rotation = s.rotation; shakes.Remove(s); continue; }
			float f = 1f - s.passed / s.time;
			t.eulerAngles = new Vector3(s.euler.x + Random.Range(-s.amount.x, s.amount.x) * f,
				s.euler.y + Random.Range(-s.amount.y, s.amount.y) * f, s.euler.z + Random.Range(-s.amount.z, s.amount.z) * f);
		}
	}
}

// the hidden object whose Update drives every shake
internal class iTweenRunner : MonoBehaviour {
	void Update() { iTween.Advance(Time.deltaTime); }
}
