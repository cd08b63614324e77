// Stand-in for Unity's Application, SystemInfo and Debug (settings set by the host or a test; every
// output printed through UnityEngine.StandIn.Player.Print), and the script attributes.
using System;
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public enum DeviceType { Handheld = 1, Desktop = 3 }

	public static class Application
	{
		static string sPersistent, sData;

		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static bool isEditor;
		public static int targetFrameRate = -1;
		public static string productName = "Game";

		// A new temporary folder unless one is set.
		public static string persistentDataPath
		{
			get
			{
				if (sPersistent == null)
				{
					sPersistent = Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid().ToString("N"));
					Directory.CreateDirectory(sPersistent);
				}
				return sPersistent;
			}
			set { sPersistent = value; }
		}
		public static string dataPath { get { return sData ?? persistentDataPath + "/Assets"; } set { sData = value; } }

		public static void OpenURL(string url) { Player.Print("OpenURL " + url); }
	}

	public static class SystemInfo
	{
		public static DeviceType deviceType = DeviceType.Handheld;
	}

	public static class Debug
	{
		public static void Log(object message) { Player.Print(message == null ? "Null" : message.ToString()); }
		public static void Log(object message, Object context) { Log(message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}
