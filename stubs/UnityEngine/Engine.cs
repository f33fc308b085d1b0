// Stand-in for Unity's engine: the host API (Engine: world, frame loop, life cycle, coroutines, scene loading) plus Time, Input, Screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;

		static string dataFolder;
		public static string DataFolder
		{
			get => dataFolder;
			set
			{
				dataFolder = value;
				if (value != null) Directory.CreateDirectory(Path.Combine(value, "cache"));
				PlayerPrefs.Load();
			}
		}
		public static Action<string> Log = Console.WriteLine;
		public static bool QuitRequested { get; internal set; }
		public static double Now { get; private set; }
		public static event Action<string> LevelLoaded;
		public static event Action FrameEnded;

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> pendingDestroy = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		static string pendingLevel;
		static AsyncOperation pendingOp;
		static bool building;
		static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();

		internal static int frameCount;
		internal static double time;
		internal static float timeScale = 1;
		static Vector2[] fingers = new Vector2[0], prevFingers = new Vector2[0];
		static Vector3 lastMouse;

		public static void Reset()
		{
			foreach (var o in objects)
			{
				o.destroyed = true;
				foreach (var c in o.components) c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			foreach (var c in coroutines) c.finished = true;
			coroutines.Clear();
			pendingDestroy.Clear();
			pendingLevel = null;
			pendingOp = null;
			building = false;
			deferred.Clear();
			scenes.Clear();
			resources.Clear();
			fingers = prevFingers = new Vector2[0];
			lastMouse = Vector3.zero;
			timeScale = 1;
			QuitRequested = false;
			Application.loadedLevelName = "";
			frameCount = 0;
			time = 0;
			Now = 0;
			RenderTexture.active = null;
			PlayerPrefs.Load();
		}

		public static void RegisterScene(string name, Action build) => scenes[name] = build;
		public static void RegisterResource(string path, Object asset) => resources[path] = asset;
		internal static bool HasScene(string name) => name != null && scenes.ContainsKey(name);

		public static GameObject NewPrefab(string name) => new GameObject(name) { isAsset = true };

		public static IEnumerable<GameObject> SceneObjects => objects.Where(o => !o.destroyed && o.InScene).ToList();
		internal static IEnumerable<GameObject> LiveObjects() => objects.Where(o => !o.destroyed).ToList();

		public static void SetTouches(params Vector2[] f)
		{
			fingers = f ?? new Vector2[0];
			if (fingers.Length > 0) lastMouse = fingers[0];
		}

		// ---------- scene loading ----------
		internal static void RequestLevel(string name, AsyncOperation op)
		{
			pendingLevel = name;
			pendingOp = op;
		}

		public static void LoadScene(string name)
		{
			if (!HasScene(name)) { Log("Level '" + name + "' is not in this build"); return; }
			var op = pendingOp;
			pendingLevel = null;
			pendingOp = null;
			foreach (var o in objects.ToArray())
				if (!o.destroyed && o.transform.m_parent == null && !o.isAsset && !o.dontDestroyOnLoad)
					DestroyGameObject(o);
			Compact();
			Application.loadedLevelName = name;
			building = true;
			deferred.Clear();
			try { scenes[name](); }
			catch (Exception e) { LogException(e); }
			finally { building = false; }
			Log("== level " + name + " ==");
			var wake = deferred.ToArray();
			deferred.Clear();
			foreach (var b in wake) Wake(b);
			if (op != null) op.isDone = true;
			LevelLoaded?.Invoke(name);
		}

		// ---------- frames ----------
		public static void StepSeconds(float seconds) => Step((int)Math.Ceiling(seconds / FrameTime - 1e-6));

		public static void Step(int frames = 1)
		{
			for (int n = 0; n < frames; n++)
			{
				frameCount++;
				time += FrameTime * (double)timeScale;
				Now += FrameTime;
				StartPhase();
				// FixedUpdate runs exactly once per frame here, just before Update. Unity instead
				// calls it zero or more times per frame on its own fixed timestep.
				Phase(cb => cb.FixedUpdate);
				Phase(cb => cb.Update);
				CoroutinePhase();
				Phase(cb => cb.LateUpdate);
				var doomed = pendingDestroy.ToArray();
				pendingDestroy.Clear();
				foreach (var o in doomed) Object.DestroyImmediate(o);
				if (pendingLevel != null && !HasScene(pendingLevel)) pendingLevel = null;
				if (pendingLevel != null) LoadScene(pendingLevel);
				Compact();
				prevFingers = fingers;
				FrameEnded?.Invoke();
			}
		}

		static void Compact()
		{
			objects.RemoveAll(o => o.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
			coroutines.RemoveAll(c => c.finished);
		}

		static bool Runnable(MonoBehaviour b) => !b.destroyed && b.lifeAwoken && b.m_enabled && b.gameObject.activeInHierarchy;

		static void StartPhase()
		{
			foreach (var b in behaviours.ToArray())
			{
				if (b.lifeStarted || !Runnable(b)) continue;
				b.lifeStarted = true;
				if (Call(b, Callbacks(b).Start, null) is IEnumerator e) StartCoroutine(b, e);
			}
		}

		static void Phase(Func<CallbackSet, MethodInfo> pick)
		{
			foreach (var b in behaviours.ToArray())
			{
				if (!b.lifeStarted || !Runnable(b)) continue;
				var m = pick(Callbacks(b));
				if (m != null) Call(b, m, null);
			}
		}

		// ---------- objects and life cycle ----------
		internal static void Register(GameObject go) => objects.Add(go);
		internal static void RegisterBehaviour(MonoBehaviour b) => behaviours.Add(b);

		internal static List<GameObject> Subtree(GameObject go)
		{
			var list = new List<GameObject>();
			void Walk(Transform t) { list.Add(t.gameObject); foreach (var c in t.children.ToArray()) Walk(c); }
			Walk(go.transform);
			return list;
		}

		static IEnumerable<MonoBehaviour> Behaviours(GameObject go) => go.components.OfType<MonoBehaviour>().ToArray();

		internal static void Added(MonoBehaviour b)
		{
			if (building) deferred.Add(b);
			else Wake(b);
		}

		internal static void Created(GameObject root)
		{
			foreach (var o in Subtree(root))
				foreach (var b in Behaviours(o)) Added(b);
		}

		static void Wake(MonoBehaviour b)
		{
			if (b.destroyed || b.lifeAwoken || !b.gameObject.activeInHierarchy || !b.gameObject.InScene) return;
			b.lifeAwoken = true;
			var cb = Callbacks(b);
			Call(b, cb.Awake, null);
			if (!b.destroyed && b.m_enabled && b.gameObject.activeInHierarchy) Call(b, cb.OnEnable, null);
		}

		internal static void ChangeActive(GameObject go, Action change)
		{
			var sub = Subtree(go);
			var before = sub.Select(o => o.activeInHierarchy && o.InScene).ToArray();
			change();
			for (int i = 0; i < sub.Count; i++)
				if (before[i] && !(sub[i].activeInHierarchy && sub[i].InScene)) Deactivated(sub[i]);
			for (int i = 0; i < sub.Count; i++)
				if (!before[i] && sub[i].activeInHierarchy && sub[i].InScene)
					foreach (var b in Behaviours(sub[i]))
					{
						if (!b.lifeAwoken) Added(b);
						else if (b.m_enabled && !b.destroyed) Call(b, Callbacks(b).OnEnable, null);
					}
		}

		static void Deactivated(GameObject o)
		{
			foreach (var b in Behaviours(o))
			{
				StopCoroutines(b, c => true);
				if (b.lifeAwoken && b.m_enabled && !b.destroyed) Call(b, Callbacks(b).OnDisable, null);
			}
		}

		internal static void EnabledChanged(MonoBehaviour b)
		{
			if (!b.lifeAwoken || b.destroyed || !b.gameObject.activeInHierarchy) return;
			var cb = Callbacks(b);
			Call(b, b.m_enabled ? cb.OnEnable : cb.OnDisable, null);
		}

		internal static void QueueDestroy(Object o)
		{
			if (!pendingDestroy.Contains(o)) pendingDestroy.Add(o);
		}

		internal static void DestroyGameObject(GameObject go)
		{
			if (go.destroyed) return;
			var sub = Subtree(go);
			foreach (var o in sub)
				if (o.activeInHierarchy && o.InScene) Deactivated(o);
			foreach (var o in sub)
				foreach (var b in Behaviours(o))
				{
					StopCoroutines(b, c => true);
					if (b.lifeAwoken && !b.destroyed) Call(b, Callbacks(b).OnDestroy, null);
				}
			foreach (var o in sub)
			{
				o.destroyed = true;
				foreach (var c in o.components) c.destroyed = true;
			}
			go.transform.m_parent?.children.Remove(go.transform);
		}

		internal static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour b)
			{
				StopCoroutines(b, x => true);
				if (b.lifeAwoken && b.m_enabled && b.gameObject.activeInHierarchy) Call(b, Callbacks(b).OnDisable, null);
				if (b.lifeAwoken) Call(b, Callbacks(b).OnDestroy, null);
			}
			c.destroyed = true;
			c.gameObject.components.Remove(c);
		}

		internal static GameObject Find(string name)
		{
			if (name == null) return null;
			if (name.Contains('/'))
			{
				bool rootOnly = name.StartsWith("/");
				var parts = name.Split('/', StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length == 0) return null;
				var rest = string.Join("/", parts.Skip(1));
				foreach (var o in objects)
				{
					if (o.destroyed || o.name != parts[0] || (rootOnly && o.transform.m_parent != null) || !o.InScene) continue;
					var t = rest.Length == 0 ? o.transform : o.transform.Find(rest);
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			foreach (var o in objects)
				if (!o.destroyed && o.name == name && o.activeInHierarchy && o.InScene) return o;
			return null;
		}

		// ---------- reflection: life-cycle methods and messages ----------
		internal sealed class CallbackSet
		{
			public MethodInfo Awake, Start, Update, FixedUpdate, LateUpdate, OnEnable, OnDisable, OnDestroy;
		}
		static readonly Dictionary<Type, CallbackSet> callbackCache = new Dictionary<Type, CallbackSet>();
		const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		static CallbackSet Callbacks(MonoBehaviour b)
		{
			var type = b.GetType();
			if (callbackCache.TryGetValue(type, out var cb)) return cb;
			MethodInfo M(string n)
			{
				for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					var m = t.GetMethod(n, AnyInstance, null, Type.EmptyTypes, null);
					if (m != null) return m;
				}
				return null;
			}
			cb = new CallbackSet
			{
				Awake = M("Awake"), Start = M("Start"), Update = M("Update"), FixedUpdate = M("FixedUpdate"),
				LateUpdate = M("LateUpdate"), OnEnable = M("OnEnable"), OnDisable = M("OnDisable"), OnDestroy = M("OnDestroy"),
			};
			return callbackCache[type] = cb;
		}

		static readonly Dictionary<(Type, string), MethodInfo[]> messageCache = new Dictionary<(Type, string), MethodInfo[]>();

		internal static void SendMessage(GameObject go, string method, object arg)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			bool received = false;
			foreach (var b in Behaviours(go))
			{
				if (b.destroyed) continue;
				var type = b.GetType();
				if (!messageCache.TryGetValue((type, method), out var ms))
				{
					var found = new List<MethodInfo>();
					for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
						found.AddRange(t.GetMethods(AnyInstance).Where(m => m.Name == method && m.GetParameters().Length <= 1));
					messageCache[(type, method)] = ms = found.ToArray();
				}
				if (ms.Length == 0) continue;
				var pick = ms.FirstOrDefault(m => m.GetParameters().Length == (arg == null ? 0 : 1)) ?? ms[0];
				var ps = pick.GetParameters();
				object[] args = null;
				if (ps.Length == 1)
				{
					var pt = ps[0].ParameterType;
					args = new[] { arg != null && pt.IsInstanceOfType(arg) ? arg : pt.IsValueType ? Activator.CreateInstance(pt) : null };
				}
				received = true;
				if (Call(b, pick, args) is IEnumerator e) StartCoroutine(b, e);
			}
			if (!received) Log("SendMessage " + method + " has no receiver!");
		}

		internal static object Call(MonoBehaviour b, MethodInfo m, object[] args)
		{
			if (m == null) return null;
			try { return m.Invoke(b, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
			return null;
		}

		static void LogException(Exception e) => Log(e.ToString());

		// ---------- coroutines ----------
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (owner.destroyed || !owner.gameObject.activeInHierarchy)
			{
				Log("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine(routine, owner);
			coroutines.Add(c);
			Run(c);
			return c;
		}

		static bool Alive(MonoBehaviour b) => !b.destroyed && b.gameObject.activeInHierarchy;

		static void Run(Coroutine c)
		{
			if (c.finished || c.running) return;
			c.running = true;
			try
			{
				while (true)
				{
					if (!Alive(c.owner)) { c.finished = true; return; }
					bool more;
					try { more = c.routine.MoveNext(); }
					catch (Exception e) { LogException(e); more = false; }
					if (c.finished) return;                       // stopped from inside
					if (!more || !Alive(c.owner)) { Finish(c); return; }
					if (!Wait(c, c.routine.Current)) return;
				}
			}
			finally { c.running = false; }
		}

		// Sets what c waits for; true = go on at once.
		static bool Wait(Coroutine c, object y)
		{
			c.readyFrame = frameCount;
			c.until = double.NegativeInfinity;
			c.waitingOn = null;
			c.waitingOp = null;
			switch (y)
			{
				case WaitForSeconds w:
					c.until = time + w.seconds;
					return false;
				case Coroutine sub:
					return WaitFor(c, sub);
				case IEnumerator e:
					var nested = new Coroutine(e, c.owner);
					coroutines.Add(nested);
					Run(nested);
					return WaitFor(c, nested);
				case AsyncOperation op:
					if (!op.isDone) c.waitingOp = op;
					return false;
				default:   // null, 0, WWW (already complete), anything else: next frame
					return false;
			}
		}

		static bool WaitFor(Coroutine c, Coroutine sub)
		{
			if (sub.finished) return true;
			sub.waiter = c;
			c.waitingOn = sub;
			return false;
		}

		static void Finish(Coroutine c)
		{
			c.finished = true;
			var w = c.waiter;
			c.waiter = null;
			if (w != null && !w.finished && w.waitingOn == c)
			{
				w.waitingOn = null;
				Run(w);
			}
		}

		static void CoroutinePhase()
		{
			foreach (var c in coroutines.ToArray())
			{
				if (c.finished || c.running) continue;
				if (!Alive(c.owner)) { c.finished = true; continue; }
				if (c.waitingOn != null)
				{
					if (!c.waitingOn.finished) continue;
					c.waitingOn = null;
				}
				else
				{
					if (c.readyFrame >= frameCount) continue;
					if (c.waitingOp != null && !c.waitingOp.isDone) continue;
					if (time < c.until - 1e-6) continue;
				}
				Run(c);
			}
			coroutines.RemoveAll(c => c.finished);
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (var c in coroutines)
				if (c.owner == (object)owner && !c.finished && which(c)) c.finished = true;
		}

		// ---------- input ----------
		internal static Touch[] Touches()
		{
			var list = new Touch[fingers.Length];
			for (int i = 0; i < fingers.Length; i++)
			{
				var t = new Touch { fingerId = i, position = fingers[i] };
				// A finger with no entry at the same index in the previous frame's list counts as
				// Began. Otherwise it is Moved or Stationary, depending on whether its position
				// changed. Ended and Canceled are never produced, whereas Unity reports Ended in
				// the frame a finger lifts. fingerId is just the array index.
				if (i >= prevFingers.Length) t.phase = TouchPhase.Began;
				else
				{
					t.deltaPosition = fingers[i] - prevFingers[i];
					t.phase = fingers[i] == prevFingers[i] ? TouchPhase.Stationary : TouchPhase.Moved;
				}
				list[i] = t;
			}
			return list;
		}
		internal static int FingerCount => fingers.Length;
		internal static bool WasDown => prevFingers.Length > 0;
		/// <summary>
		/// With no finger down, the last touch position is kept. Unity tracks the real cursor.
		/// </summary>
		internal static Vector3 MousePosition => fingers.Length > 0 ? (Vector3)fingers[0] : lastMouse;
	}

	public static class Time
	{
		/// <summary>
		/// Every frame lasts exactly FrameTime (1/30 s), so deltaTime is fixed; at timeScale 0.5 it
		/// is 1/30 × 0.5 ≈ 0.0167. Unity measures the real frame time.
		/// </summary>
		public static float deltaTime => Engine.FrameTime * Engine.timeScale;
		public static float timeScale
		{
			get => Engine.timeScale;
			set => Engine.timeScale = value < 0 ? 0 : value;
		}
		public static float time => (float)Engine.time;
		public static int frameCount => Engine.frameCount;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		public static Touch[] touches => Engine.Touches();
		public static Vector3 mousePosition => Engine.MousePosition;
		/// <summary>
		/// Only button 0 exists here. It is down when a finger is down now and none was down the
		/// previous frame, and up on the reverse. Unity also reports the other mouse buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && Engine.FingerCount > 0 && !Engine.WasDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && Engine.FingerCount == 0 && Engine.WasDown;
	}

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 854×480, while Unity reports the actual window or display
		/// size.
		/// </summary>
		public static int width => 854;
		public static int height => 480;
		/// <summary>
		/// The value is only stored and affects nothing, while in Unity it controls whether the
		/// device dims and sleeps.
		/// </summary>
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}
}
