// Stand-in for Unity's engine: GameObject (components, activation, Find, SendMessage).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool m_activeSelf = true;
		internal bool isAsset;            // root of a prefab (outside the scene)
		internal bool dontDestroyOnLoad;
		readonly Transform m_transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			m_transform = new Transform();
			Attach(m_transform);
			Engine.Register(this);
		}

		public Transform transform => m_transform;
		public GameObject gameObject => this;
		public string tag { get; set; } = "Untagged";
		public bool activeSelf => m_activeSelf;
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed) return false;
				for (var t = m_transform; t != null; t = t.m_parent)
					if (!t.gameObject.m_activeSelf) return false;
				return true;
			}
		}
		internal bool InScene
		{
			get
			{
				if (destroyed) return false;
				var t = m_transform;
				while (t.m_parent != null) t = t.m_parent;
				return !t.gameObject.isAsset;
			}
		}

		internal void Attach(Component c)
		{
			c.m_gameObject = this;
			components.Add(c);
			if (c is MonoBehaviour mb) Engine.RegisterBehaviour(mb);
		}

		public T AddComponent<T>() where T : Component
		{
			var c = (T)Activator.CreateInstance(typeof(T), true);
			Attach(c);
			if (c is MonoBehaviour mb) Engine.Added(mb);
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (var c in components)
				if (c is T t && !c.destroyed) return t;
			return default;
		}

		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (var c in components)
				if (c is T t && !c.destroyed) list.Add(t);
			return list.ToArray();
		}

		public void SetActive(bool value)
		{
			Engine.ChangeActive(this, () => m_activeSelf = value);
		}

		public void SetActiveRecursively(bool state)
		{
			Engine.ChangeActive(this, () => { foreach (var o in Engine.Subtree(this)) o.m_activeSelf = state; });
		}

		// Calls the method on every MonoBehaviour of this object (private too); IEnumerator results start as coroutines.
		public void SendMessage(string methodName, object value = null)
		{
			Engine.SendMessage(this, methodName, value);
		}

		public static GameObject Find(string name) => Engine.Find(name);

		/// <summary>
		/// Any tag string is simply compared, so an undefined tag gives null in this stub, unlike
		/// Unity, which throws for a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (var o in Engine.LiveObjects())
				if (o.tag == tag && o.activeInHierarchy && o.InScene) return o;
			return null;
		}
	}
}
