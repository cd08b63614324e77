// Stand-in for Unity's Transform: the parent/child tree with local position, rotation and scale,
// and the world values computed through the parents.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 pPos;
		internal Quaternion pRot = Quaternion.identity;
		internal Vector3 pScale = Vector3.one;
		internal Transform pParent;
		internal readonly List<Transform> pChildren = new List<Transform>();

		public Vector3 localPosition { get { return pPos; } set { pPos = value; } }
		/// <summary>
		/// This stub only allows setting the local rotation, while Unity's localRotation can also
		/// be read.
		/// </summary>
		public Quaternion localRotation { set { pRot = value; } }
		public Vector3 localScale { get { return pScale; } set { pScale = value; } }

		public Vector3 position
		{
			get { return pParent == null ? pPos : pParent.TransformPoint(pPos); }
			set { pPos = pParent == null ? value : pParent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return pParent == null ? pRot : pParent.rotation * pRot; }
			set { pRot = pParent == null ? value : Quaternion.Inverse(pParent.rotation) * value; }
		}
		public Vector3 lossyScale { get { return pParent == null ? pScale : Vector3.Scale(pParent.lossyScale, pScale); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = pPos + pRot * Vector3.Scale(pScale, p);
			return pParent == null ? v : pParent.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = pParent == null ? p : pParent.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(pRot) * (v - pPos), pScale);
		}

		static Vector3 Div(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		// In the object's own axes, as Unity's default Space.Self.
		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		public Transform parent { get { return pParent; } set { SetParent(value, true); } }
		public IEnumerator GetEnumerator() { return pChildren.ToArray().GetEnumerator(); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == pParent) return;
			Vector3 lPos = position, lScale = lossyScale;
			Quaternion lRot = rotation;
			List<KeyValuePair<GameObject, bool>> lBefore = Player.ActiveStates(gameObject);
			if (pParent != null) pParent.pChildren.Remove(this);
			pParent = p;
			if (p != null) p.pChildren.Add(this);
			if (worldPositionStays)
			{
				position = lPos;
				rotation = lRot;
				pScale = p == null ? lScale : Div(lScale, p.lossyScale);
			}
			Player.ApplyActive(lBefore);
		}

		// A child by name, or a path of names "A/B".
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string lPart in n.Split('/'))
			{
				Transform lNext = null;
				foreach (Transform c in t.pChildren) if (c.name == lPart && Alive(c)) { lNext = c; break; }
				if (lNext == null) return null;
				t = lNext;
			}
			return t;
		}
	}
}
