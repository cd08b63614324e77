using UnityEngine;

/*---------------------------------------------------------------------------------------
 *
 * 	Class name:		clScreenFader
 * 
 *	Description:	Full-screen colour overlay faded between two alphas
 *
---------------------------------------------------------------------------------------*/
public class clScreenFader : MonoBehaviour
{
	public enum enType
	{
		Effect
	}

	private const string cOBJECT_NAME = "ScreenFader_";

	private static clScreenFader[] pFaders = new clScreenFader[1];

	private SpriteRenderer	pRenderer;
	private bool			pRunning;
	private float			pTime;

	/// <summary>
	/// Called once a frame while it returns true. The first call starts a fade of the overlay of
	/// aType from alpha aFrom to aTo over aTime seconds; it returns false on the call that ends
	/// it, and the next call starts a new fade. With aHideAtEnd the overlay is turned off once the
	/// fade has ended (a fade to clear), otherwise it stays on (a fade to black).
	/// </summary>
	public static bool mFade(int aType, Color aColor, float aFrom, float aTo, float aTime, bool aHideAtEnd)
	{
		clScreenFader lFader = mGetFader(aType);
		lFader.gameObject.SetActive(true);

		if (!lFader.pRunning)
		{
			lFader.pRunning = true;
			lFader.pTime = 0.0f;
		}
		else
		{
			lFader.pTime += Time.deltaTime;
		}

		float lLerp = (aTime > 0.0f) ? lFader.pTime / aTime : 1.0f;
		lFader.pRenderer.color = new Color(aColor.r, aColor.g, aColor.b, Mathf.Lerp(aFrom, aTo, lLerp));

		if (lLerp >= 1.0f)
		{
			lFader.pRunning = false;
			if (aHideAtEnd)
			{
				lFader.gameObject.SetActive(false);
			}
			return false;
		}
		return true;
	}

	/// <summary>
	/// The overlay object of a type, created on first use.
	/// </summary>
	private static clScreenFader mGetFader(int aType)
	{
		if (pFaders[aType] == null)
		{
			GameObject lObject = new GameObject(cOBJECT_NAME + ((enType)aType).ToString());
			pFaders[aType] = lObject.AddComponent<clScreenFader>();
			pFaders[aType].pRenderer = lObject.AddComponent<SpriteRenderer>();
		}
		return pFaders[aType];
	}
}
