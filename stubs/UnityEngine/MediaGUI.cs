// Stand-in for Unity's immediate GUI (GUI.Label records its text for the stand-in's screen listing),
// plus the UnityEngine.UI and UnityEngine.iOS names the game's files refer to.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft }

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI
	{
		// Texts labelled during the current OnGUI pass; the frame loop clears it before the pass.
		internal static readonly List<string> pLabels = new List<string>();

		public static void Label(Rect aPosition, string aText, GUIStyle aStyle) { pLabels.Add(aText); }
	}
}

namespace UnityEngine.UI
{
	// The files only name this namespace (using UnityEngine.UI); Text keeps it existing.
	public class Text : Behaviour { }
}

namespace UnityEngine.iOS
{
	public enum DeviceGeneration { }
}
