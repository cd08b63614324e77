// Stand-in for Unity's physics, plain: BoxCollider boxes (centre, size, scale; rotation ignored)
// with trigger contacts, Rigidbody velocity, gravity and forces, Physics.Raycast against the boxes,
// and BoxCollider2D rectangles for Physics2D.OverlapPoint. Also LayerMask and the camera's Ray.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Impulse = 1 }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal void Box(out Vector3 aMin, out Vector3 aMax)
		{
			Vector3 c = transform.TransformPoint(center), s = transform.lossyScale;
			Vector3 h = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) * 0.5f;
			aMin = c - h;
			aMax = c + h;
		}
	}

	public class Collider2D : Behaviour
	{
		public Vector2 offset = Vector2.zero;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity = Vector3.zero;
		public bool useGravity = true;
		public bool isKinematic;
		public float mass = 1f;

		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Impulse: velocity = velocity + force / mass; break;
			}
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
		public Vector3 GetPoint(float distance) { return origin + direction * distance; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public struct LayerMask
	{
		static readonly string[] sNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public static int NameToLayer(string layerName) { return Array.IndexOf(sNames, layerName); }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		internal static readonly HashSet<KeyValuePair<Collider, Collider>> sContacts = new HashSet<KeyValuePair<Collider, Collider>>();

		static List<BoxCollider> Boxes()
		{
			List<BoxCollider> l = new List<BoxCollider>();
			foreach (BoxCollider b in Object.FindObjectsOfType<BoxCollider>()) if (b.enabled) l.Add(b);
			return l;
		}

		// One frame of physics: bodies move, then trigger contacts that have begun are reported.
		internal static void Step()
		{
			foreach (Rigidbody r in Object.FindObjectsOfType<Rigidbody>())
			{
				if (r.isKinematic) continue;
				if (r.useGravity) r.velocity = r.velocity + new Vector3(0, -9.81f, 0) * Time.deltaTime;
				r.transform.position = r.transform.position + r.velocity * Time.deltaTime;
			}
			List<BoxCollider> lBoxes = Boxes();
			Vector3[] lMin = new Vector3[lBoxes.Count], lMax = new Vector3[lBoxes.Count];
			for (int i = 0; i < lBoxes.Count; i++) lBoxes[i].Box(out lMin[i], out lMax[i]);
			HashSet<KeyValuePair<Collider, Collider>> lNow = new HashSet<KeyValuePair<Collider, Collider>>();
			List<KeyValuePair<Collider, Collider>> lEnter = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < lBoxes.Count; i++)
				for (int j = i + 1; j < lBoxes.Count; j++)
				{
					BoxCollider a = lBoxes[i], b = lBoxes[j];
					if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject) continue;
					Vector3 a0 = lMin[i], a1 = lMax[i], b0 = lMin[j], b1 = lMax[j];
					if (a0.x > b1.x || b0.x > a1.x || a0.y > b1.y || b0.y > a1.y || a0.z > b1.z || b0.z > a1.z) continue;
					KeyValuePair<Collider, Collider> k = new KeyValuePair<Collider, Collider>(a, b);
					lNow.Add(k);
					if (!sContacts.Contains(k)) lEnter.Add(k);
				}
			sContacts.Clear();
			sContacts.UnionWith(lNow);
			foreach (KeyValuePair<Collider, Collider> k in lEnter)
			{
				Trigger(k.Key, k.Value);
				Trigger(k.Value, k.Key);
			}
		}

		static void Trigger(Collider aOwn, Collider aOther)
		{
			if (!Object.Alive(aOwn) || !aOwn.gameObject.activeInHierarchy) return;
			foreach (MonoBehaviour mb in aOwn.GetComponents<MonoBehaviour>())
				if (mb.isActiveAndEnabled) StandIn.Player.Call(mb, "OnTriggerEnter", aOther);
		}

		public static bool Raycast(Ray ray, float maxDistance, int layerMask = DefaultRaycastLayers) { RaycastHit h; return Raycast(ray, out h, maxDistance, layerMask); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (BoxCollider b in Boxes())
			{
				if ((layerMask & (1 << b.gameObject.layer)) == 0) continue;
				Vector3 lMin, lMax;
				b.Box(out lMin, out lMax);
				float lNear = 0, lFar = maxDistance;
				float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
				float[] lo = { lMin.x, lMin.y, lMin.z }, hi = { lMax.x, lMax.y, lMax.z };
				for (int i = 0; i < 3 && lNear <= lFar; i++)
				{
					if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) lNear = float.PositiveInfinity; continue; }
					float t0 = (lo[i] - o[i]) / d[i], t1 = (hi[i] - o[i]) / d[i];
					lNear = Math.Max(lNear, Math.Min(t0, t1));
					lFar = Math.Min(lFar, Math.Max(t0, t1));
				}
				if (lNear <= lFar && lNear < hitInfo.distance) hitInfo = new RaycastHit { distance = lNear, point = ray.GetPoint(lNear), collider = b };
			}
			return hitInfo.collider != null;
		}
	}

	public static class Physics2D
	{
		// The enabled BoxCollider2D on an active object that holds the point; where several do, the
		// nearest to a camera looking along +z (lowest z), the later made on a tie.
		public static Collider2D OverlapPoint(Vector2 point)
		{
			Collider2D lBest = null;
			float lBestZ = float.PositiveInfinity;
			foreach (BoxCollider2D b in Object.FindObjectsOfType<BoxCollider2D>())
			{
				if (!b.enabled) continue;
				Vector3 c = b.transform.TransformPoint(new Vector3(b.offset.x, b.offset.y, 0)), s = b.transform.lossyScale;
				if (Math.Abs(point.x - c.x) > Math.Abs(b.size.x * s.x) / 2 || Math.Abs(point.y - c.y) > Math.Abs(b.size.y * s.y) / 2) continue;
				if (c.z <= lBestZ) { lBest = b; lBestZ = c.z; }
			}
			return lBest;
		}
	}
}
