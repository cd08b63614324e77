using UnityEngine;

/// <summary>
/// The player's ski trail. clPlayer eases offset from -1 to 0 after a crash, then turns the trail
/// off.
/// </summary>
public class clManualTrail : MonoBehaviour
{
	public float offset;
}
