// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass, AndroidJNI) and the
// Java side it reaches on the device: com.cyvivel.unityandroidtools.AndroidTools (connectivity,
// locale, Facebook page, interstitial, SKU; no public key or id is made up: those answer ""),
// com.unity3d.player.UnityPlayer.currentActivity (startActivity prints the intent),
// android.content.Intent, android.net.Uri and android.os.Build$VERSION.SDK_INT.
// Like Unity, the bridge works on the Android platform only.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class AndroidJavaException : Exception
	{
		public AndroidJavaException(string aMessage) : base(aMessage) { }
	}

	public class AndroidJavaObject
	{
		internal readonly string pClass;
		internal string pValue;                     // Intent action, Uri text
		internal string pType;                      // Intent type
		internal readonly List<KeyValuePair<string, object>> pExtras = new List<KeyValuePair<string, object>>();

		public AndroidJavaObject(string className, params object[] args)
		{
			// Only android.content.Intent can be constructed here. Any other class name throws
			// ClassNotFoundException, while Unity would construct any class present on the device.
			AndroidJava.Check(className, className == AndroidJava.cINTENT);
			pClass = className;
			if (args.Length > 0) pValue = (string)args[0];  // new Intent(action)
		}

		internal AndroidJavaObject(string aClass, string aValue, bool aJavaSide)
		{
			pClass = aClass;
			pValue = aValue;
		}

		protected AndroidJavaObject(string aClass, bool aIsClass)
		{
			AndroidJava.Check(aClass, true);
			pClass = aClass;
		}

		public void Call(string methodName, params object[] args) { AndroidJava.Call(this, methodName, args); }
		public T Call<T>(string methodName, params object[] args) { return AndroidJava.As<T>(AndroidJava.Call(this, methodName, args)); }
		public void CallStatic(string methodName, params object[] args) { AndroidJava.CallStatic(pClass, methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return AndroidJava.As<T>(AndroidJava.CallStatic(pClass, methodName, args)); }
		public T GetStatic<T>(string fieldName) { return AndroidJava.As<T>(AndroidJava.GetStatic(pClass, fieldName)); }

		// What Java's toString shows.
		public override string ToString()
		{
			if (pClass == AndroidJava.cURI) return pValue;
			if (pClass != AndroidJava.cINTENT) return pClass;
			List<string> lExtras = new List<string>();
			foreach (KeyValuePair<string, object> e in pExtras) lExtras.Add(e.Key + "=" + e.Value);
			return "Intent { act=" + pValue + (pType != null ? " typ=" + pType : "") + " extras={" + string.Join(", ", lExtras) + "} }";
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, true) { }
	}

	public static class AndroidJNI
	{
		public static IntPtr FindClass(string name)
		{
			return AndroidJava.Handle(name.Replace('/', '.'), null);
		}

		public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig)
		{
			// The sig argument is ignored and the field is found by name alone, unlike JNI, which
			// looks a field up by name and signature.
			return clazz == IntPtr.Zero ? IntPtr.Zero : AndroidJava.Handle(AndroidJava.Name(clazz), name);
		}

		public static int GetStaticIntField(IntPtr clazz, IntPtr fieldID)
		{
			string[] lField = AndroidJava.Name(fieldID).Split('#');
			return (int)AndroidJava.GetStatic(lField[0], lField[1]);
		}
	}

	// The Java side of the device.
	internal static class AndroidJava
	{
		internal const string cTOOLS = "com.cyvivel.unityandroidtools.AndroidTools";
		internal const string cPLAYER = "com.unity3d.player.UnityPlayer";
		internal const string cACTIVITY = "com.unity3d.player.UnityPlayerActivity";
		internal const string cINTENT = "android.content.Intent";
		internal const string cURI = "android.net.Uri";
		internal const string cVERSION = "android.os.Build$VERSION";
		static readonly string[] cCLASSES = { cTOOLS, cPLAYER, cINTENT, cURI, cVERSION };
		static readonly AndroidJavaObject cActivity = new AndroidJavaObject(cACTIVITY, null, true);
		static readonly List<string> sHandles = new List<string>();   // JNI handle n is sHandles[n - 1]

		internal static void Reset() { sHandles.Clear(); }

		internal static void Check(string aClass, bool aKnown)
		{
			if (Application.platform != RuntimePlatform.Android) throw new AndroidJavaException("Java is only on the Android platform");
			if (!aKnown || Array.IndexOf(cCLASSES, aClass) < 0) throw new AndroidJavaException("java.lang.ClassNotFoundException: " + aClass);
		}

		internal static T As<T>(object aValue) { return aValue == null ? default(T) : (T)aValue; }

		static Exception NoSuch(string aClass, string aMember) { return new AndroidJavaException("java.lang.NoSuchMethodError: " + aClass + "." + aMember); }

		internal static IntPtr Handle(string aClass, string aField)
		{
			if (Application.platform != RuntimePlatform.Android || Array.IndexOf(cCLASSES, aClass) < 0) return IntPtr.Zero;
			string lName = aField == null ? aClass : aClass + "#" + aField;
			if (!sHandles.Contains(lName)) sHandles.Add(lName);
			return new IntPtr(sHandles.IndexOf(lName) + 1);
		}

		internal static string Name(IntPtr aHandle)
		{
			int i = aHandle.ToInt32();
			if (i < 1 || i > sHandles.Count) throw new AndroidJavaException("JNI: invalid handle");
			return sHandles[i - 1];
		}

		internal static object GetStatic(string aClass, string aField)
		{
			switch (aClass + "." + aField)
			{
				case cPLAYER + ".currentActivity": return cActivity;
				case cINTENT + ".ACTION_SEND": return "android.intent.action.SEND";
				case cINTENT + ".EXTRA_TEXT": return "android.intent.extra.TEXT";
				case cINTENT + ".EXTRA_SUBJECT": return "android.intent.extra.SUBJECT";
				case cINTENT + ".EXTRA_STREAM": return "android.intent.extra.STREAM";
				// SDK_INT always reads 28 here, while on a device it is that device's API level.
				case cVERSION + ".SDK_INT": return 28;
			}
			throw NoSuch(aClass, aField);
		}

		internal static object CallStatic(string aClass, string aMethod, object[] aArgs)
		{
			switch (aClass + "." + aMethod)
			{
				case cTOOLS + ".mIsConnected": return Device.Connected;
				case cTOOLS + ".mGetLocaleLanguageCode": return Device.Language;
				case cTOOLS + ".mGetLocaleCountryCode": return Device.Country;
				case cTOOLS + ".mGetProductSKU": return aArgs[0];
				case cTOOLS + ".mGetAppPublicKey": return "";
				case cTOOLS + ".mGetGoogleLeaderboardID": return "";
				case cTOOLS + ".mCallFacebookCalvora":
					Player.Print("Android: Facebook page opened");
					return null;
				case cTOOLS + ".mCreateTelbetorInterstitiel":
					Player.Print("Android: AndroidTools interstitial shown");
					return null;
				case cURI + ".parse": return new AndroidJavaObject(cURI, (string)aArgs[0], true);
			}
			throw NoSuch(aClass, aMethod);
		}

		internal static object Call(AndroidJavaObject aObject, string aMethod, object[] aArgs)
		{
			switch (aObject.pClass + "." + aMethod)
			{
				case cINTENT + ".setAction":
					aObject.pValue = (string)aArgs[0];
					return aObject;
				case cINTENT + ".setType":
					aObject.pType = (string)aArgs[0];
					return aObject;
				case cINTENT + ".putExtra":
					aObject.pExtras.RemoveAll(e => e.Key == (string)aArgs[0]);
					aObject.pExtras.Add(new KeyValuePair<string, object>((string)aArgs[0], aArgs[1]));
					return aObject;
				// startActivity only prints the intent's text and launches nothing, while Android
				// would start the activity the intent resolves to.
				case cACTIVITY + ".startActivity":
					Player.Print("Android: startActivity " + aArgs[0]);
					return null;
			}
			throw NoSuch(aObject.pClass, aMethod);
		}
	}
}
