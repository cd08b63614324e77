// Stand-in for the iTween tween library: ColorTo tweens the material colour of the target's
// renderers (and its children's) from the current colour to the given one over the given time,
// one step each frame (linear); a newer ColorTo on the same material takes over from an older one.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

public class iTween
{
	static readonly Dictionary<Material, int> sRuns = new Dictionary<Material, int>();

	internal static void Reset() { sRuns.Clear(); }

	public static void ColorTo(GameObject target, Color color, float time)
	{
		foreach (Renderer r in target.GetComponentsInChildren<Renderer>())
		{
			Material lMaterial = r.material;
			int lRun;
			sRuns.TryGetValue(lMaterial, out lRun);
			sRuns[lMaterial] = ++lRun;
			Step(lMaterial, lRun, lMaterial.color, color, time, 0f);
		}
	}

	static void Step(Material aMaterial, int aRun, Color aFrom, Color aTo, float aTime, float aElapsed)
	{
		Player.Later(() =>
		{
			int lRun;
			if (!sRuns.TryGetValue(aMaterial, out lRun) || lRun != aRun) return;
			float lElapsed = aElapsed + Time.deltaTime;
			float k = aTime > 0f ? Mathf.Clamp01(lElapsed / aTime) : 1f;
			aMaterial.color = Color.Lerp(aFrom, aTo, k);
			if (k < 1f) Step(aMaterial, aRun, aFrom, aTo, aTime, lElapsed);
			else sRuns.Remove(aMaterial);
		});
	}
}
