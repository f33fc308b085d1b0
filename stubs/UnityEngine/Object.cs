// Stand-in for Unity's engine: UnityEngine.Object (null semantics of destroyed objects, Instantiate, Destroy) and attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_name = "";
		internal bool destroyed;

		public virtual string name { get => m_name; set => m_name = value; }

		static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object other)
		{
			if (other is Object o) return this == o;
			if (other == null) return destroyed;
			return false;
		}
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";

		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is GameObject go) return Cloner.Clone(go, null);
			if (original is Component c)
			{
				var map = new Dictionary<Object, Object>();
				Cloner.Clone(c.gameObject, map);
				return map[c];
			}
			var copy = (Object)original.MemberwiseClone();
			copy.name = original.name + "(Clone)";
			return copy;
		}

		// Destroyed at the end of the current frame (the next frame when called between frames).
		public static void Destroy(Object obj)
		{
			if (!IsNull(obj)) Engine.QueueDestroy(obj);
		}

		/// <summary>
		/// A Transform only gets a Debug.Log message here, whereas Unity reports the same refusal
		/// as an error.
		/// </summary>
		public static void DestroyImmediate(Object obj)
		{
			if (IsNull(obj)) return;
			if (obj is GameObject go) Engine.DestroyGameObject(go);
			else if (obj is Transform) Debug.Log("Can't destroy Transform component of '" + obj.name + "'.");
			else if (obj is Component c) Engine.DestroyComponent(c);
			else obj.destroyed = true;
		}

		/// <summary>
		/// Sets the flag on any GameObject, root or child, and silently ignores other objects;
		/// Unity applies it only to root GameObjects and warns otherwise.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			if (target is GameObject go) go.dontDestroyOnLoad = true;
			else if (target is Component c) c.gameObject.dontDestroyOnLoad = true;
		}
	}

	// Deep copy of a GameObject hierarchy with its components; references into the hierarchy are remapped.
	static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		public static GameObject Clone(GameObject src, Dictionary<Object, Object> map)
		{
			map ??= new Dictionary<Object, Object>();
			var pairs = new List<(Component from, Component to)>();
			var root = CopyObject(src, null, map, pairs);
			root.name = src.name + "(Clone)";
			var visited = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			foreach (var (from, to) in pairs)
			{
				if (from is Behaviour bf) ((Behaviour)to).m_enabled = bf.m_enabled;
				foreach (var f in Fields(from.GetType()))
					f.SetValue(to, CopyValue(f.GetValue(from), map, visited, 0));
			}
			Engine.Created(root);
			return root;
		}

		static GameObject CopyObject(GameObject s, Transform parent, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			var d = new GameObject(s.name);
			d.m_activeSelf = s.m_activeSelf;
			d.tag = s.tag;
			map[s] = d;
			map[s.transform] = d.transform;
			var t = d.transform;
			if (parent != null) t.AttachTo(parent);
			t.m_localPosition = s.transform.m_localPosition;
			t.m_localRotation = s.transform.m_localRotation;
			t.m_localScale = s.transform.m_localScale;
			foreach (var c in s.components)
			{
				if (c is Transform) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				d.Attach(nc);
				map[c] = nc;
				pairs.Add((c, nc));
			}
			foreach (var child in s.transform.children.ToArray())
				CopyObject(child.gameObject, t, map, pairs);
			return d;
		}

		/// <summary>
		/// Private fields are copied whether or not they carry SerializeField, whereas Unity copies
		/// only public or SerializeField fields and leaves other private fields of the clone at
		/// their initial values.
		/// </summary>
		static FieldInfo[] Fields(Type type)
		{
			if (fieldCache.TryGetValue(type, out var fs)) return fs;
			var list = new List<FieldInfo>();
			for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
						list.Add(f);
			return fieldCache[type] = list.ToArray();
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, Dictionary<object, object> visited, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			var t = v.GetType();
			if (t.IsValueType || v is string || depth > 8) return v;
			if (visited.TryGetValue(v, out var done)) return done;
			if (v is Array a)
			{
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				visited[v] = na;
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, visited, depth + 1), i);
				return na;
			}
			if ((t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) || t == typeof(ArrayList))
			{
				var nl = (IList)Activator.CreateInstance(t);
				visited[v] = nl;
				foreach (var e in (IList)v) nl.Add(CopyValue(e, map, visited, depth + 1));
				return nl;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && t.Namespace == null)
			{
				// a [Serializable] class of the game: copied by value, as Unity serializes it
				var copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				visited[v] = copy;
				for (var bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
					foreach (var f in bt.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(copy, CopyValue(f.GetValue(v), map, visited, depth + 1));
				return copy;
			}
			// Any other reference, such as a Dictionary, ends up shared between source and clone,
			// whereas Unity does not copy such types and leaves the clone's field at its initial
			// value.
			return v;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
