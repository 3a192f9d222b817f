// Stands in for the Unity engine: Physics.Raycast, colliders, Rigidbody, Camera, Input and LayerMask
// (a plain working replacement, written from the game's calls). No collision solving: a ray hits the axis-aligned
// world box of each enabled BoxCollider on an active object, and a non-kinematic Rigidbody just moves by its velocity.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float d) { return origin + direction * d; }
	}

	public partial struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public partial class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public partial class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public partial class SphereCollider : Collider { }

	public partial class MeshCollider : Collider { }

	public partial class Collision { }

	public partial class Rigidbody : Component
	{
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public Vector3 velocity { get; set; }
	}

	public partial class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			float best = maxDistance;
			bool found = false;
			foreach (GameObject go in Engine.AllInScene())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.components)
				{
					if (!(c is BoxCollider box) || !box.enabled) continue;
					Vector3 scale = go.transform.lossyScale;
					Vector3 half = Vector3.Scale(new Vector3(Math.Abs(scale.x), Math.Abs(scale.y), Math.Abs(scale.z)), box.size) * 0.5f;
					Vector3 mid = go.transform.TransformPoint(box.center);
					if (HitBox(ray, mid - half, mid + half, out float distance) && distance <= best)
					{
						best = distance; found = true;
						hit = new RaycastHit { point = ray.GetPoint(distance), distance = distance, collider = box };
					}
				}
			}
			return found;
		}

		static bool HitBox(Ray r, Vector3 min, Vector3 max, out float dist)
		{
			double t0 = 0, t1 = double.PositiveInfinity;
			float[] o = { r.origin.x, r.origin.y, r.origin.z }, d = { r.direction.x, r.direction.y, r.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			dist = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return false;
					continue;
				}
				double a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
				if (a > b) { double t = a; a = b; b = t; }
				t0 = Math.Max(t0, a); t1 = Math.Min(t1, b);
				if (t0 > t1) return false;
			}
			dist = (float)t0;
			return true;
		}
	}

	public partial class Camera : Behaviour
	{
		public Color backgroundColor { get; set; }
		public int cullingMask { get; set; } = -1;

		// Plain top-down mapping: the camera looks straight down the -y axis from its position; screen point (x, y)
		// maps to world (camera.x + x * 0.01, camera.y, camera.z + y * 0.01), i.e. 100 screen units = 1 world unit,
		// screen (0, 0) right below the camera. The ray goes from there along -y.
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Ray(new Vector3(c.x + p.x * 0.01f, c.y, c.z + p.y * 0.01f), Vector3.down);
		}
	}

	public partial class Input
	{
		public static Vector3 mousePosition { get; set; }
		public static bool multiTouchEnabled { get; set; } = true;
	}

	public partial struct LayerMask
	{
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>
		{
			{ "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 }
		};

		public int value;
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }

		// Names not in the table get the next free layer from 20 up on first request (kept for the whole run), clear of
		// layer numbers the game writes directly (cInput's table layer 10).
		public static int NameToLayer(string name)
		{
			if (!layers.TryGetValue(name, out int layer))
			{
				layer = 20;
				while (layers.ContainsValue(layer)) layer++;
				layers[name] = layer;
			}
			return layer;
		}
	}
}
