// Stand-in for Unity's engine: Transform (local/world position, rotation, scale along the parent chain; children).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only local position, rotation and scale are stored; world values are worked out on each read
	/// by walking up the parent chain through ToWorld, ToLocal and lossyScale. Dividing by a zero
	/// scale gives 0. Reparenting goes through Engine.ChangeActive, and when worldPositionStays is
	/// set, scale is rebuilt axis by axis from lossyScale.
	/// </summary>
	public class Transform : Component
	{
		internal Vector3 m_localPosition = Vector3.zero;
		internal Quaternion m_localRotation = Quaternion.identity;
		internal Vector3 m_localScale = Vector3.one;
		internal Transform m_parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get => m_localPosition; set => m_localPosition = value; }
		public Quaternion localRotation { get => m_localRotation; set => m_localRotation = value; }
		public Vector3 localScale { get => m_localScale; set => m_localScale = value; }
		public Vector3 localEulerAngles { get => m_localRotation.eulerAngles; set => m_localRotation = Quaternion.Euler(value); }

		public Vector3 position
		{
			get => m_parent == null ? m_localPosition : m_parent.ToWorld(m_localPosition);
			set => m_localPosition = m_parent == null ? value : m_parent.ToLocal(value);
		}
		public Quaternion rotation
		{
			get => m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation;
			set => m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		internal Vector3 lossyScale => m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale);

		// point in this transform's space -> world
		Vector3 ToWorld(Vector3 p)
		{
			var q = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, p);
			return m_parent == null ? q : m_parent.ToWorld(q);
		}
		// world point -> this transform's space
		Vector3 ToLocal(Vector3 p)
		{
			if (m_parent != null) p = m_parent.ToLocal(p);
			var v = Quaternion.Inverse(m_localRotation) * (p - m_localPosition);
			return new Vector3(Div(v.x, m_localScale.x), Div(v.y, m_localScale.y), Div(v.z, m_localScale.z));
		}
		static float Div(float a, float b) => b == 0 ? 0 : a / b;

		public Transform parent { get => m_parent; set => SetParent(value, true); }
		public Transform root { get { var t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform parent) => SetParent(parent, true);
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (ReferenceEquals(parent, m_parent)) return;
			for (var t = parent; t != null; t = t.m_parent)
				if (ReferenceEquals(t, this)) { Debug.Log("Can't make '" + name + "' a child of itself."); return; }
			var pos = position; var rot = rotation; var scale = lossyScale;
			Engine.ChangeActive(gameObject, () => AttachTo(parent));
			if (!worldPositionStays) return;
			position = pos;
			rotation = rot;
			var ps = m_parent == null ? Vector3.one : m_parent.lossyScale;
			m_localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
		}

		internal void AttachTo(Transform parent)
		{
			m_parent?.children.Remove(this);
			m_parent = parent;
			parent?.children.Add(this);
		}

		// Child by name or "a/b" path; inactive children too.
		public Transform Find(string name)
		{
			var t = this;
			foreach (var part in name.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (var c in t.children)
					if (c.gameObject.name == part && !c.destroyed) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
	}
}
