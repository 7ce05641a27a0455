// Stand-in for the game engine's built-in components (UnityEngine): colliders and rigidbodies with
// the plain physics Engine runs, renderers, materials, sound and effects, the camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		/// <summary>
		/// Defaults to true here; Unity's colliders start with isTrigger false.
		/// </summary>
		public bool isTrigger = true;

		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
					if (body != null) return body;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public override Bounds bounds
		{
			get { return new Bounds(transform.position + center, Vector3.Scale(size, transform.lossyScale)); }
		}
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public float mass = 1;
		[NonSerialized] internal bool sleeping;

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			sleeping = false;
			switch (mode)
			{
				case ForceMode.Force: velocity += force * Time.fixedDeltaTime / mass; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}

		public void Sleep() { sleeping = true; velocity = Vector3.zero; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		internal static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();

		/// <summary>The project's layer collision matrix: no trigger messages between these layers.</summary>
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			if (ignore)
			{
				ignoredLayers.Add((layer1, layer2));
				ignoredLayers.Add((layer2, layer1));
			}
			else
			{
				ignoredLayers.Remove((layer1, layer2));
				ignoredLayers.Remove((layer2, layer1));
			}
		}

		/// <summary>The nearest enabled box on the ray within maxDistance; a box holding the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in Engine.Colliders())
			{
				Bounds b = c.bounds;
				if (b.Contains(origin)) continue;
				float near = 0, far = maxDistance;
				if (!Slab(origin.x, direction.x, b.min.x, b.max.x, ref near, ref far)
					|| !Slab(origin.y, direction.y, b.min.y, b.max.y, ref near, ref far)
					|| !Slab(origin.z, direction.z, b.min.z, b.max.z, ref near, ref far)
					|| near >= best)
					continue;
				best = near;
				hitInfo.collider = c;
				hitInfo.distance = near;
			}
			return hitInfo.collider != null;
		}

		static bool Slab(float origin, float direction, float min, float max, ref float near, ref float far)
		{
			if (Math.Abs(direction) < 1e-6f) return origin >= min && origin <= max;
			float t1 = (min - origin) / direction, t2 = (max - origin) / direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}

	public static class LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

		/// <summary>User layers from 8 up, one per new name.</summary>
		public static int NameToLayer(string layerName)
		{
			int layer;
			if (!layers.TryGetValue(layerName, out layer))
			{
				// An unknown name gets a new layer here, where Unity returns -1.
				layer = 8 + layers.Count;
				layers.Add(layerName, layer);
			}
			return layer;
		}
	}

	public class Material
	{
		public Color color = Color.white;
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }

		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial;
		[NonSerialized] internal bool invisibleSent;

		public Material material
		{
			// Returns the shared material itself, so a change reaches every renderer using it;
			// Unity's material getter gives the renderer its own copy.
			get { return sharedMaterial ?? (sharedMaterial = new Material()); }
			set { sharedMaterial = value; }
		}

		/// <summary>The object's unit box times its lossy scale.</summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer { }

	public class Projector : Behaviour { }

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				// The first live camera, whatever its tag; Unity picks the first enabled camera
				// tagged MainCamera.
				foreach (Camera camera in Engine.Live<Camera>()) return camera;
				return null;
			}
		}
	}

	public class AudioSource : Behaviour
	{
		[NonSerialized] bool playing;

		public bool isPlaying { get { return playing; } }

		/// <summary>
		/// Playing stays true until Stop; in Unity isPlaying turns false when the clip ends.
		/// </summary>
		public void Play() { playing = true; }

		public void Stop() { playing = false; }
	}

	public class ParticleSystem : Component
	{
		[NonSerialized] bool playing;

		public bool isPlaying { get { return playing; } }

		public void Play() { playing = true; }

		public void Stop() { playing = false; }
	}
}
