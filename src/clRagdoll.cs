/*
 * Launches a ragdoll with one impulse at start, then each frame keeps a shadow under the hips and
 * plays a cry sound once it lands.
 */
using UnityEngine;

public class clRagdoll : MonoBehaviour
{
	private float pDelay;
	private bool pPlaySound;
	public Rigidbody pRigidBody;
	public Transform pHips;
	public Transform pShadow;
	//
	// PRIVATE
	//
	void Start()
	{
		Vector3 lForce = new Vector3(0f,1f,0.7f);
		// The impulse is (0,300,210), an up-and-forward throw.
		pRigidBody.AddForce( (lForce * 300f), ForceMode.Impulse );
	}
	void Update()
	{
		pShadow.localPosition = new Vector3(pHips.localPosition.x,0f,pHips.localPosition.z);
		pDelay += Time.deltaTime;
		// Waits half a second so the sound does not fire before the body has left the ground.
		if(pDelay > 0.5f && !pPlaySound)
		{
			if(pHips.localPosition.y < 0.5f)
			{
				pPlaySound = true;
				clGameRefs.pSoundManager.mPlaySound((int)clSoundManager.enSFXType.DUMPCRY);
			}
		}
	}
}
