/*
 * Deactivates its own GameObject as soon as Unity calls Awake.
 */
using UnityEngine;

public class clDEBUG_DisableOnAwake : MonoBehaviour
{
	private void Awake()
	{
		gameObject.SetActive (false);
	}
}
