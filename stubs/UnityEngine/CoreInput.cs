// Stand-in for Unity's Input (one finger, shown as a touch and as mouse button 0, and keys), Time
// (a fixed 1/60 s a frame) and Screen (a settable size). The finger and keys are set through
// UnityEngine.StandIn.Player.
using UnityEngine.StandIn;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		None = 0, Escape = 27,
		RightArrow = 275, LeftArrow
	}

	public static class Input
	{
		public static int touchCount { get { return Player.sDown ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			return new Touch { fingerId = 0, position = Player.sPos, phase = Player.sPhase };
		}
		public static Vector3 mousePosition { get { return new Vector3(Player.sPos.x, Player.sPos.y, 0); } }
		public static bool GetMouseButton(int button) { return button == 0 && Player.sDown && Player.sPhase != TouchPhase.Ended; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Player.sDown && Player.sPhase == TouchPhase.Began; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Player.sDown && Player.sPhase == TouchPhase.Ended; }
		public static bool GetButton(string buttonName) { return buttonName == "Fire1" && GetMouseButton(0); }
		public static bool GetKey(KeyCode key) { return key != KeyCode.None && Player.sKey == key; }
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && Player.sKey == key; }
		public static bool GetKeyUp(KeyCode key) { return key != KeyCode.None && Player.sKeyUp == key; }
	}

	public static class Time
	{
		public static float deltaTime { get { return 1f / 60f; } }
		public static float time { get { return Player.sFrame / 60f; } }
		public static float realtimeSinceStartup { get { return Player.sFrame / 60f; } }
	}

	public static class Screen
	{
		public static int width = 768;
		public static int height = 1024;
	}
}
