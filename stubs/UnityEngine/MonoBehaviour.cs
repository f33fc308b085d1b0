// Stand-in for Unity's engine: Component, Behaviour, MonoBehaviour, coroutine yield instructions.
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Component forwards name, tag, GetComponent and SendMessage to its GameObject, and coroutine
	/// calls go to Engine. AsyncOperation.progress is only 0 or 1 here, unlike Unity, which reports
	/// progress while the operation runs.
	/// </summary>
	public class Component : Object
	{
		internal GameObject m_gameObject;
		public GameObject gameObject => m_gameObject;
		public Transform transform => m_gameObject?.transform;
		public override string name { get => m_gameObject?.name; set => m_gameObject.name = value; }
		public string tag { get => m_gameObject.tag; set => m_gameObject.tag = value; }
		public T GetComponent<T>() => m_gameObject.GetComponent<T>();
		public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();
		public void SendMessage(string methodName, object value = null) => m_gameObject.SendMessage(methodName, value);
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		public bool enabled
		{
			get => m_enabled;
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				if (this is MonoBehaviour mb) Engine.EnabledChanged(mb);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool lifeAwoken, lifeStarted;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutines(this, c => c.routine == routine);
		public void StopCoroutine(Coroutine routine) => Engine.StopCoroutines(this, c => c == routine);
		public void StopAllCoroutines() => Engine.StopCoroutines(this, c => true);
		public static void print(object message) => Debug.Log(message);
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal bool finished, running;
		internal int readyFrame;          // resumes on a later frame than this
		internal double until;            // WaitForSeconds: scaled time to reach
		internal Coroutine waitingOn;     // nested coroutine it waits for
		internal AsyncOperation waitingOp;
		internal Coroutine waiter;        // the coroutine waiting for this one
		internal Coroutine(IEnumerator routine, MonoBehaviour owner) { this.routine = routine; this.owner = owner; }
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress => isDone ? 1f : 0f;
	}
}
