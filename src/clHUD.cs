/*
 * Slides a points display and a tokens display between a hidden height (5.8) and a shown height
 * (4.44), and keeps their numbers in step with clGameData.pProperties. Start places both at the
 * hidden height, at an X chosen by the main camera's aspect ratio, fills in the values and starts
 * the In slide. Update runs the In or Out slide every frame until it finishes and switches to
 * Idle. mHide only requests the Out slide.
 */
using UnityEngine;

public class clHUD : MonoBehaviour
{
	private const float cPOSITION_Y_OUT		= 5.8f;
	private const float cPOSITION_Y_IN		= 4.44f;

#region StructsClassesDeclarations
	/// <summary>
	/// Update acts only on In and Out. Null and Idle leave both displays where they are.
	/// </summary>
	private enum enPrgCtrl
	{
		Null = 0,
		In,
		Idle,
		Out,
		
	};
	
	[System.Serializable]		
	public class clEntry
	{
		public Transform pTransform;
		public TextMesh pValue;
		/// <summary>
		/// The last number written to the text. It starts at 0, so a stored value of 0 leaves the
		/// text as it was set in the scene.
		/// </summary>
		[HideInInspector] public int pNumber;
	};
	
	/// <summary>
	/// Indexed by the aspect band chosen in Start (0 to 5). Each array must keep six entries in
	/// that band order.
	/// </summary>
	private readonly float[] cPOINTS_POSX	= new float[] {-3.45f, -3.05f, -2.74f, -2.72f, -2.65f, -2.55f};
	private readonly float[] cTOKENS_POSX	= new float[] { 3.00f,  2.60f,  2.30f,  2.30f,  2.20f,  2.12f}; 
#endregion
#region StructsClassesAndVariables
	private enPrgCtrl pPrgCtrl;
	private float pTime;
	private int pARIdx;

	private Transform pTransform;
#endregion
#region PublicVariables
	public clEntry pPoints;
	public clEntry pTokens;	
#endregion

	private void mMoveIn()
	{
		pTime += Time.deltaTime;
		// The slide takes 0.25 s. At 0.125 s progress is 0.5, which gives the midpoint 5.12.
		// SmoothStep clamps progress, so overshooting on the last frame lands exactly on the
		// target.
		float lProgress = (pTime / 0.25f);
		float lPosY = Mathf.SmoothStep(cPOSITION_Y_OUT, cPOSITION_Y_IN, lProgress);
		pPoints.pTransform.position = new Vector3(pPoints.pTransform.position.x, lPosY, pPoints.pTransform.position.z);
		pTokens.pTransform.position = new Vector3(pTokens.pTransform.position.x, lPosY, pTokens.pTransform.position.z);
		if (lProgress >= 1)
		{
			// Resetting the timer lets the next slide start from zero.
			pTime = 0;
			pPrgCtrl = enPrgCtrl.Idle;
		}
	}

	private void mMoveOut()
	{
		// pTime is not reset when mHide is called, so an Out slide started during an unfinished In
		// slide continues from the elapsed time already counted.
		pTime += Time.deltaTime;
		float lProgress = (pTime / 0.25f);
		float lPosY = Mathf.SmoothStep(cPOSITION_Y_IN, cPOSITION_Y_OUT, lProgress);
		pPoints.pTransform.position = new Vector3(pPoints.pTransform.position.x, lPosY, pPoints.pTransform.position.z);
		pTokens.pTransform.position = new Vector3(pTokens.pTransform.position.x, lPosY, pTokens.pTransform.position.z);
		if (lProgress >= 1)
		{
			pTime = 0;
			pPrgCtrl = enPrgCtrl.Idle;
		}
	}

	public void mEnabled(bool aEnabled)
	{
	}

	public void mUpdateValues()
	{
		// The text is reformatted only when the stored value differs from the one shown.
		if (pPoints.pNumber != clGameData.pProperties.pPoints)
		{
			pPoints.pNumber = clGameData.pProperties.pPoints;
			pPoints.pValue.text = clAuxFunctions.mFormatValue(pPoints.pNumber);
		}
		
		if (pTokens.pNumber != clGameData.pProperties.pTokens)
		{
			pTokens.pNumber = clGameData.pProperties.pTokens;
			pTokens.pValue.text = clAuxFunctions.mFormatValue(pTokens.pNumber);
		}
	}

	public void mHide()
	{
		pPrgCtrl = enPrgCtrl.Out;
	}

	private void Awake()
	{
		pTransform = transform;
	}

	private void Start ()
	{
		// Aspect is width/height in portrait, e.g. 9/16 = 0.5625 lands in index 5, as does anything
		// narrower. Values between the bands fall back to index 0.
		float lAspect = clGameRefs.pMainCamera.pScript.pCamera.aspect;
		int lAspectRatioIdx = 0;
		
		if (lAspect >= 0.75f)
		{
			lAspectRatioIdx = 0; // 4:3
		}
		else
			if (lAspect >= 0.66f && lAspect <= 0.67f)
			{
				lAspectRatioIdx = 1; // 3:2
			}
			else
				if (lAspect >= 0.62f && lAspect <= 0.63f)
				{
					lAspectRatioIdx = 2; // 16:10
				}
				else
					if (lAspect >= 0.60f && lAspect <= 0.61f)
					{
						lAspectRatioIdx = 3; // 5:3
					}
					else
						if (lAspect >= 0.58f && lAspect <= 0.59f)
						{
							lAspectRatioIdx = 4; // 18:10
						}
						else
							if (lAspect <= 0.57f)
							{
								lAspectRatioIdx = 5; // 16:9
							}
		
		// Both displays start at the hidden height. Only X and Y are replaced, and Z is kept.
		pPoints.pTransform.position = new Vector3(cPOINTS_POSX[lAspectRatioIdx], cPOSITION_Y_OUT, pPoints.pTransform.position.z);
		pTokens.pTransform.position = new Vector3(cTOKENS_POSX[lAspectRatioIdx], cPOSITION_Y_OUT, pTokens.pTransform.position.z);

		// The values are filled in before the slide, so the displays appear with current numbers.
		mUpdateValues();
		pPrgCtrl = enPrgCtrl.In;
	}

	private void Update ()
	{
		switch (pPrgCtrl)
		{
		case enPrgCtrl.In:
			mMoveIn();
			break;
		case enPrgCtrl.Out:
			mMoveOut();
			break;
		}
	}
}
