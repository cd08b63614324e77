// Stand-in for Unity's object model: Object (null rule, Destroy, Instantiate, Find), GameObject,
// Component, Behaviour and MonoBehaviour. Lifecycle calls (Awake, OnEnable, ...) are made by the
// frame loop in CorePlayer.cs; cloning and prefab assets are in CorePrefab.cs.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool pDestroyed;
		[NonSerialized] string pName = "";

		public virtual string name { get { return pName; } set { pName = value; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.pDestroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b)
		{
			if (ReferenceEquals(a, b)) return true;
			return !Alive(a) && !Alive(b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		internal Object ShallowCopy() { Object o = (Object)MemberwiseClone(); o.pDestroyed = false; return o; }

		// Destroy happens at the end of the frame (after the delay, in seconds, when one is given).
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (Alive(obj)) Player.sDoomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }

		public static Object Instantiate(Object original) { return Prefab.Clone(original); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Prefab.Clone(original); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { Object[] a = FindObjectsOfType(type); return a.Length > 0 ? a[0] : null; }
		// On active objects only, as in Unity.
		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> lFound = new List<Object>();
			foreach (GameObject go in Player.sObjects)
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) lFound.Add(go);
				foreach (Component c in go.pComponents) if (type.IsInstanceOfType(c)) lFound.Add(c);
			}
			return lFound.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal bool pLive;           // in the scene (false: a prefab asset, or destroyed)
		[NonSerialized] internal bool pActive = true;
		[NonSerialized] internal readonly List<Component> pComponents = new List<Component>();
		[NonSerialized] readonly Transform pTransform;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) : this(name, true) { }
		internal GameObject(string name, bool live)
		{
			this.name = name;
			pTransform = new Transform();
			pTransform.pGameObject = this;
			pComponents.Add(pTransform);
			if (live) { pLive = true; Player.sObjects.Add(this); }
		}

		public Transform transform { get { return pTransform; } }
		public bool activeSelf { get { return pActive; } }
		internal bool ActiveChain { get { return pActive && (pTransform.pParent == null || pTransform.pParent.gameObject.ActiveChain); } }
		public bool activeInHierarchy { get { return pLive && !pDestroyed && ActiveChain; } }

		public void SetActive(bool value)
		{
			if (pActive == value) return;
			List<KeyValuePair<GameObject, bool>> lBefore = Player.ActiveStates(this);
			pActive = value;
			// An object switched off leaves the physics scene: its trigger contacts end.
			if (!value) Physics.sContacts.RemoveWhere(k => !k.Key.gameObject.activeInHierarchy || !k.Value.gameObject.activeInHierarchy);
			Player.ApplyActive(lBefore);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.pGameObject = this;
			pComponents.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && activeInHierarchy) Player.Activate(mb);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in pComponents) if (type.IsInstanceOfType(c) && Alive(c)) return c;
			return null;
		}
		public T[] GetComponents<T>() { List<T> l = new List<T>(); Collect(l, false, true); return l.ToArray(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { List<T> l = new List<T>(); Collect(l, includeInactive, false); return l.ToArray(); }

		void Collect<T>(List<T> aList, bool aInactive, bool aSelfOnly)
		{
			if (!aInactive && !ActiveChain) return;
			foreach (Component c in pComponents) if (c is T && Alive(c)) aList.Add((T)(object)c);
			if (aSelfOnly) return;
			foreach (Transform t in pTransform.pChildren.ToArray()) t.gameObject.Collect(aList, aInactive, false);
		}

		// An active object of that name; "A/B" is child B of an object A.
		public static GameObject Find(string name)
		{
			string[] lParts = name.TrimStart('/').Split(new char[] { '/' }, 2);
			foreach (GameObject go in Player.sObjects.ToArray())
			{
				if (go.name != lParts[0] || !go.activeInHierarchy) continue;
				if (lParts.Length == 1) return go;
				Transform t = go.transform.Find(lParts[1]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject pGameObject;

		public GameObject gameObject { get { return pGameObject; } }
		public Transform transform { get { return pGameObject.transform; } }
		public override string name { get { return pGameObject.name; } set { pGameObject.name = value; } }
		public string tag { get { return pGameObject.tag; } }

		public T GetComponent<T>() { return pGameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return pGameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return pGameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>() { return pGameObject.GetComponentsInChildren<T>(false); }
	}

	public class Behaviour : Component
	{
		bool pEnabled = true;

		public bool enabled
		{
			get { return pEnabled; }
			set
			{
				if (pEnabled == value) return;
				pEnabled = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (mb == null || pGameObject == null || !pGameObject.activeInHierarchy) return;
				if (value) Player.Activate(mb); else Player.Deactivate(mb);
			}
		}
		public bool isActiveAndEnabled { get { return pEnabled && pGameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool pAwoken, pStarted, pOnEnabled;

		public static void print(object message) { Debug.Log(message); }
	}
}
