// Stand-in for Unity's engine: plain components and assets (Camera, Physics/colliders, Rigidbody, Animation, audio, renderers, textures, TextMesh).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public RenderTexture targetTexture;
		/// <summary>
		/// Render does nothing here, so targetTexture stays unchanged, whereas Unity draws the
		/// camera's view into it. orthographicSize is never read; rays are always perspective.
		/// </summary>
		public void Render() { }

		// From the camera's position along its view; the screen centre is exactly forward.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float half = (float)Math.Tan(fieldOfView * Math.PI / 360);
			float hy = Screen.height / 2f;
			var dir = new Vector3((position.x - Screen.width / 2f) / hy * half, (position.y - hy) / hy * half, 1);
			return new Ray(transform.position, transform.rotation * dir);
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform => collider != null ? collider.transform : null;
	}

	public static class Physics
	{
		// Nearest enabled collider of an active scene object crossed by the ray; every collider is a sphere around its object.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = default;
			float best = float.PositiveInfinity;
			var dir = ray.direction;
			foreach (var go in Engine.SceneObjects)
			{
				if (!go.activeInHierarchy) continue;
				foreach (var c in go.GetComponents<Collider>())
				{
					if (!c.enabled) continue;
					float r = c.WorldRadius;
					var oc = go.transform.position - ray.origin;
					float t = Vector3.Dot(oc, dir);
					float d2 = oc.sqrMagnitude - t * t;
					if (d2 > r * r) continue;
					float thc = (float)Math.Sqrt(r * r - d2);
					float hit = t - thc >= 0 ? t - thc : t + thc;
					if (hit < 0 || hit > maxDistance || hit >= best) continue;
					best = hit;
					hitInfo = new RaycastHit { collider = c, distance = hit, point = ray.origin + dir * hit };
				}
			}
			return best < float.PositiveInfinity;
		}
	}

	public class Collider : Component
	{
		public bool enabled = true;
		internal virtual float WorldRadius => 0.5f * MaxScale;
		internal float MaxScale { get { var s = transform.lossyScale; return Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
	}
	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f;
		public float height = 2f;
		internal override float WorldRadius => radius * MaxScale;
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		internal override float WorldRadius => Math.Max(size.x, Math.Max(size.y, size.z)) / 2 * MaxScale;
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32,
		FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	/// <summary>
	/// constraints and isKinematic are only stored and nothing simulates the body, whereas Unity's
	/// physics moves a non-kinematic body under gravity and forces.
	/// </summary>
	public class Rigidbody : Component
	{
		public RigidbodyConstraints constraints;
		public bool isKinematic;
	}

	public class AnimationClip : Object { }

	public class AnimationState
	{
		public string name { get; internal set; }
		public float speed = 1f;
		public AnimationClip clip { get; internal set; }
	}

	// Any clip name exists; keeps the clip played last and each state's speed.
	public class Animation : Behaviour
	{
		[NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationClip m_clip;

		public AnimationClip clip { get => m_clip; set => m_clip = value; }
		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out var s))
					states[name] = s = new AnimationState { name = name, clip = new AnimationClip { name = name } };
				return s;
			}
		}
		public bool Play(string animation) { m_clip = this[animation].clip; return true; }
		public void CrossFade(string animation) => Play(animation);
		/// <summary>
		/// Stop does nothing here, while Unity halts the playing animations.
		/// </summary>
		public void Stop() { }
	}

	public class AudioClip : Object { }
	public class AudioListener : Behaviour { }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>
		/// Play, Stop and PlayOneShot make no sound and keep no playing state, while Unity plays
		/// the clip.
		/// </summary>
		public void Play() { }
		public void Stop() { }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] m_materials = new Material[0];
		public Material material
		{
			get => m_materials.Length > 0 ? m_materials[0] : null;
			set { if (m_materials.Length == 0) m_materials = new Material[1]; m_materials[0] = value; }
		}
		public Material[] materials
		{
			get => (Material[])m_materials.Clone();
			set => m_materials = value == null ? new Material[0] : (Material[])value.Clone();
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { name = source.name; mainTexture = source.mainTexture; color = source.color; }
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public void Apply() { }
		/// <summary>
		/// ReadPixels and Apply do nothing, so the texture never holds pixels, while Unity copies
		/// them from the active render target.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true) { }
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public class TextMesh : Component
	{
		public string text = "";
	}
}
