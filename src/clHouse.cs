using UnityEngine;

/// <summary>
/// House scenery that scrolls toward the camera at game speed and switches itself off once it is
/// behind the view.
/// </summary>
public class clHouse : MonoBehaviour
{
#region StructsClassesDeclarations
	
#endregion
#region StructsClasseAndVariablesDeclarations
	private bool pEnabled;						// Emable / Disable the processing in Update()

	private Transform pTransform;
#endregion
#region PublicVariables
	public Transform pDoor;						// Reference for deactivating the open door prefab
#endregion

	/// <summary>
	/// Control the movement forward for this Game Object.
	/// </summary>
	private void mAdvance()
	{
		float lDistance = clGameData.pGame.pSpeed * Time.deltaTime;
		// Moves along -z by speed × frame time, e.g. 30 units/s at 60 fps moves 0.5 per frame.
		pTransform.localPosition = new Vector3(pTransform.localPosition.x, pTransform.localPosition.y, pTransform.localPosition.z + -lDistance);
		// Past -55 on z the object is deactivated. Reactivating it does not reset its position.
		if (pTransform.localPosition.z < clGameDefs.cELEMENT_EXIT_POSITION_Z)
		{
			gameObject.SetActive(false);		// Disable the game object
		}
	}

	/// <summary>
	/// Enable the processing in Update(). It also uses this method for disabling the open door game object.
	/// </summary>
	public void mEnabled(bool aEnabled)
	{
		// The door is hidden on every call, whether aEnabled is true or false.
		pDoor.gameObject.SetActive(false);		// Deactivate the openning door game object
		pEnabled = aEnabled;
	}
	
	private void Awake()
	{
		pTransform = transform;
	}
	
	private void Start ()
	{
	}
	
	private void Update ()
	{
		if (pEnabled == true)
		{
			mAdvance();
		}
	}
}
