/*
 * Deactivates its own GameObject whenever mTriggerEnter is called.
 */
using UnityEngine;

public class clTriggerHit : MonoBehaviour
{
	public void mTriggerEnter()
	{
		gameObject.SetActive(false);
	}
}
