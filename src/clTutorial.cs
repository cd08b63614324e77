using UnityEngine;

/*---------------------------------------------------------------------------------------
 *
 * 	Class name:		clTutorial
 * 
 *	Description:	The tutorial overlay shown at the start of the first run
 *
---------------------------------------------------------------------------------------*/
public class clTutorial : MonoBehaviour
{
	/// <summary>
	/// The overlay that is showing, or null.
	/// </summary>
	private static clTutorial pInstance;

	public TextMesh pText;

	/// <summary>
	/// Removes the overlay that is showing; does nothing when none is.
	/// </summary>
	public static void HideAndDestroy()
	{
		if (pInstance != null)
		{
			pInstance.gameObject.SetActive(false);
			Destroy(pInstance.gameObject);
		}
		pInstance = null;
	}

	private void Awake()
	{
		pInstance = this;
	}

	private void Start()
	{
		pText.text = clLocStrings.cLST_TUTORIAL_TOUCH_STEER_LEFT[clGameData.pLocalization.pLanguageIdx];
		clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_TUTORIAL);
	}
}
