// Stand-in for Unity's Resources, TextAsset, prefab assets and Instantiate's copying. A prefab is a
// JSON file (see DESIGN.md "Prefab files") read into an asset hierarchy that runs nothing;
// Instantiate copies it, or a live object, into the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] pBytes;
		internal TextAsset(string aName, byte[] aBytes) { name = aName; pBytes = aBytes; }
		public byte[] bytes { get { return pBytes; } }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> sCache = new Dictionary<string, Object>();

		// path.json is a prefab, path.bytes or path.txt a TextAsset; null when there is none.
		public static Object Load(string path)
		{
			Object o;
			if (sCache.TryGetValue(path, out o)) return o;
			string lBase = Path.Combine(Player.ResourcesFolder, path);
			string lName = Path.GetFileName(path);
			// A .json file becomes a prefab hierarchy built by Prefab.Load in this stub, while
			// Unity loads a .json file under Resources as a TextAsset.
			if (File.Exists(lBase + ".json")) o = Prefab.Load(lBase + ".json", lName);
			else if (File.Exists(lBase + ".bytes")) o = new TextAsset(lName, File.ReadAllBytes(lBase + ".bytes"));
			else if (File.Exists(lBase + ".txt")) o = new TextAsset(lName, File.ReadAllBytes(lBase + ".txt"));
			if (o != null) sCache[path] = o;
			return o;
		}
	}

	internal static class Prefab
	{
		static readonly Dictionary<string, Type> sTypes = new Dictionary<string, Type>();

		internal static Object As(Object o, Type t)
		{
			GameObject go = o as GameObject;
			if (go != null && typeof(Component).IsAssignableFrom(t)) return go.GetComponent(t);
			return t.IsInstanceOfType(o) ? o : null;
		}

		// ---- reading a prefab file ----

		internal static GameObject Load(string aFile, string aName)
		{
			JsonDocumentOptions lOptions = new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
			using (JsonDocument lDoc = JsonDocument.Parse(File.ReadAllText(aFile), lOptions))
			{
				List<KeyValuePair<object, JsonElement>> lMembers = new List<KeyValuePair<object, JsonElement>>();
				GameObject lRoot = Build(lDoc.RootElement, null, aName, lMembers);
				try
				{
					foreach (KeyValuePair<object, JsonElement> e in lMembers) SetMembers(e.Key, e.Value, lRoot);
				}
				catch (Exception ex)
				{
					throw new InvalidOperationException("prefab " + aFile + ": " + ex.Message, ex);
				}
				return lRoot;
			}
		}

		static GameObject Build(JsonElement e, Transform aParent, string aName, List<KeyValuePair<object, JsonElement>> aMembers)
		{
			JsonElement v;
			GameObject go = new GameObject(e.TryGetProperty("name", out v) ? v.GetString() : aName, false);
			Transform t = go.transform;
			if (aParent != null) { t.pParent = aParent; aParent.pChildren.Add(t); }
			if (e.TryGetProperty("tag", out v)) go.tag = v.GetString();
			if (e.TryGetProperty("active", out v)) go.pActive = v.GetBoolean();
			if (e.TryGetProperty("position", out v)) t.pPos = (Vector3)Convert(v, typeof(Vector3), null);
			if (e.TryGetProperty("rotation", out v)) t.pRot = (Quaternion)Convert(v, typeof(Quaternion), null);
			if (e.TryGetProperty("scale", out v)) t.pScale = (Vector3)Convert(v, typeof(Vector3), null);
			if (e.TryGetProperty("components", out v))
				foreach (JsonElement c in v.EnumerateArray())
				{
					string lType = c.GetProperty("type").GetString();
					Type ct = FindType(lType);
					if (ct == null) throw new InvalidOperationException("prefab " + aName + ": no component type " + lType);
					aMembers.Add(new KeyValuePair<object, JsonElement>(ct == typeof(Transform) ? t : go.AddComponent(ct), c));
				}
			if (e.TryGetProperty("children", out v))
				foreach (JsonElement c in v.EnumerateArray()) Build(c, t, "GameObject", aMembers);
			return go;
		}

		static Type FindType(string aName)
		{
			Type t;
			if (sTypes.TryGetValue(aName, out t)) return t;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] lTypes;
				try { lTypes = a.GetTypes(); } catch (ReflectionTypeLoadException ex) { lTypes = ex.Types; }
				foreach (Type c in lTypes)
					if (c != null && (c.FullName == aName || c.Name == aName) && typeof(Component).IsAssignableFrom(c) && (t == null || c.FullName == aName)) t = c;
			}
			if (t != null) sTypes[aName] = t;
			return t;
		}

		static void SetMembers(object aTarget, JsonElement e, GameObject aRoot)
		{
			foreach (JsonProperty p in e.EnumerateObject())
			{
				if (p.Name == "type") continue;
				bool lSet = false;
				for (Type t = aTarget.GetType(); t != null && !lSet; t = t.BaseType)
				{
					BindingFlags lFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
					FieldInfo f = t.GetField(p.Name, lFlags);
					PropertyInfo pi = f == null ? t.GetProperty(p.Name, lFlags) : null;
					if (f != null) { f.SetValue(aTarget, Convert(p.Value, f.FieldType, aRoot)); lSet = true; }
					else if (pi != null && pi.CanWrite) { pi.SetValue(aTarget, Convert(p.Value, pi.PropertyType, aRoot)); lSet = true; }
				}
				if (!lSet) throw new InvalidOperationException(aTarget.GetType().Name + " has no field or settable property " + p.Name);
			}
		}

		static float F(JsonElement a, int i, float aDefault) { return i < a.GetArrayLength() ? a[i].GetSingle() : aDefault; }

		static object Convert(JsonElement v, Type t, GameObject aRoot)
		{
			if (v.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
			if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (t == typeof(bool)) return v.GetBoolean();
			if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(t, v.GetString()) : Enum.ToObject(t, v.GetInt64());
			if (t.IsPrimitive || t == typeof(decimal)) return System.Convert.ChangeType(v.GetDouble(), t, System.Globalization.CultureInfo.InvariantCulture);
			if (t == typeof(Vector2)) return new Vector2(F(v, 0, 0), F(v, 1, 0));
			if (t == typeof(Vector3)) return new Vector3(F(v, 0, 0), F(v, 1, 0), F(v, 2, 0));
			if (t == typeof(Quaternion)) return v.GetArrayLength() == 4 ? new Quaternion(F(v, 0, 0), F(v, 1, 0), F(v, 2, 0), F(v, 3, 1)) : Quaternion.Euler(F(v, 0, 0), F(v, 1, 0), F(v, 2, 0));
			if (t == typeof(Color)) return new Color(F(v, 0, 0), F(v, 1, 0), F(v, 2, 0), F(v, 3, 1));
			if (typeof(Object).IsAssignableFrom(t) && v.ValueKind == JsonValueKind.String) return Reference(v.GetString(), t, aRoot);
			if (t.IsArray)
			{
				Type lElem = t.GetElementType();
				Array a = Array.CreateInstance(lElem, v.GetArrayLength());
				for (int i = 0; i < a.Length; i++) a.SetValue(Convert(v[i], lElem, aRoot), i);
				return a;
			}
			if (v.ValueKind == JsonValueKind.Object)
			{
				object o = Activator.CreateInstance(t, true);
				SetMembers(o, v, aRoot);
				return o;
			}
			throw new InvalidOperationException("cannot make a " + t.Name + " of " + v.GetRawText());
		}

		// "@Path" is an asset from Resources; for objects and components, a path inside the prefab
		// ("" the root); for other assets (clips, textures, ...), the name of a placeholder.
		static Object Reference(string s, Type t, GameObject aRoot)
		{
			Object o;
			bool lInScene = t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);
			if (s.StartsWith("@"))
			{
				o = As(Resources.Load(s.Substring(1)), t);
				if (o == null) throw new InvalidOperationException("no resource " + s + " of type " + t.Name);
				return o;
			}
			if (!lInScene)
			{
				o = (Object)Activator.CreateInstance(t, true);
				o.name = s;
				return o;
			}
			Transform lAt = s == "" ? aRoot.transform : aRoot.transform.Find(s);
			o = lAt == null ? null : t == typeof(GameObject) ? (Object)lAt.gameObject : lAt.GetComponent(t);
			if (o == null) throw new InvalidOperationException("no " + t.Name + " at \"" + s + "\"");
			return o;
		}

		// ---- Instantiate ----

		internal static Object Clone(Object aOriginal)
		{
			if (!Object.Alive(aOriginal)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject lSource = aOriginal is GameObject ? (GameObject)aOriginal : aOriginal is Component ? ((Component)aOriginal).gameObject : null;
			if (lSource == null) return aOriginal.ShallowCopy();
			Dictionary<Object, Object> lMap = new Dictionary<Object, Object>();
			GameObject lCopy = CopyTree(lSource, lMap);
			foreach (KeyValuePair<Object, Object> e in lMap)
				if (e.Key is Component && !(e.Key is Transform)) CopyFields(e.Key, e.Value, lMap, lSource.pLive);
			// A copy of a child is a root object where the original is in the world.
			Transform t = lCopy.transform, s = lSource.transform;
			if (s.pParent != null) { t.pPos = s.position; t.pRot = s.rotation; t.pScale = s.lossyScale; }
			// Into the scene: Awake and OnEnable at once on what is active.
			List<Transform> lAll = new List<Transform>(lCopy.GetComponentsInChildren<Transform>(true));
			foreach (Transform x in lAll) { x.gameObject.pLive = true; Player.sObjects.Add(x.gameObject); }
			foreach (Transform x in lAll)
				if (x.gameObject.activeInHierarchy)
					foreach (MonoBehaviour mb in x.GetComponents<MonoBehaviour>()) Player.Activate(mb);
			return lMap[aOriginal];
		}

		static GameObject CopyTree(GameObject aSource, Dictionary<Object, Object> aMap)
		{
			// The copy keeps the source's name here, whereas Unity gives the root of an
			// instantiated copy the name with "(Clone)" appended.
			GameObject go = new GameObject(aSource.name, false);
			go.tag = aSource.tag;
			go.layer = aSource.layer;
			go.pActive = aSource.pActive;
			Transform s = aSource.transform, t = go.transform;
			t.pPos = s.pPos; t.pRot = s.pRot; t.pScale = s.pScale;
			aMap[aSource] = go;
			aMap[s] = t;
			foreach (Component c in aSource.pComponents)
			{
				if (c is Transform || !Object.Alive(c)) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.pGameObject = go;
				go.pComponents.Add(n);
				aMap[c] = n;
			}
			foreach (Transform c in s.pChildren)
			{
				if (!Object.Alive(c)) continue;
				Transform n = CopyTree(c.gameObject, aMap).transform;
				n.pParent = t;
				t.pChildren.Add(n);
			}
			return go;
		}

		// Copies what Unity would serialize. From a prefab asset (which never ran) every field of a
		// copyable type is taken; from a live object, the game's fields only when public or
		// [SerializeField]. References into the copied hierarchy point at the copy.
		static void CopyFields(object aFrom, object aTo, Dictionary<Object, Object> aMap, bool aLive)
		{
			for (Type t = aFrom.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					if (aLive && t.Assembly != typeof(Object).Assembly && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					object v;
					if (CopyValue(f.GetValue(aFrom), f.FieldType, aMap, aLive, out v)) f.SetValue(aTo, v);
				}
		}

		static bool CopyValue(object v, Type t, Dictionary<Object, Object> aMap, bool aLive, out object aCopy)
		{
			aCopy = v;
			if (v == null || t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal)) return true;
			Object o = v as Object;
			if (o != null) { Object m; if (aMap.TryGetValue(o, out m)) aCopy = m; return true; }
			if (t.IsValueType && t.Namespace == "UnityEngine") return true;
			if (v is Array)
			{
				Array a = (Array)v, n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
				{
					object x;
					if (!CopyValue(a.GetValue(i), t.GetElementType(), aMap, aLive, out x)) return false;
					n.SetValue(x, i);
				}
				aCopy = n;
				return true;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v)
				{
					object x;
					if (!CopyValue(e, t.GetGenericArguments()[0], aMap, aLive, out x)) return false;
					l.Add(x);
				}
				aCopy = l;
				return true;
			}
			// A struct is copied by value; a class only when [Serializable] and not the system's own.
			if (!t.IsValueType && (!t.IsSerializable || t.Assembly == typeof(object).Assembly || typeof(Delegate).IsAssignableFrom(t))) return false;
			if (!t.IsValueType && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return false;
			object c = t.IsValueType ? v : Activator.CreateInstance(t, true);
			CopyFields(v, c, aMap, aLive);
			aCopy = c;
			return true;
		}
	}
}
