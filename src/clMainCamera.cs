/*
 * Sets the frame-rate target, registers this camera in clGameRefs.pMainCamera and allocates a
 * screen-sized RGB24 texture for screen capture, all in Awake. Start picks an orthographic size
 * from the aspect ratio and derives the visible width and height and the aperture values.
 * RequestGrabScreen raises a flag, and the next OnPostRender clears it and copies one frame into
 * sharePictureGrab.
 */
using UnityEngine;

public class clMainCamera : MonoBehaviour
{
#region StructsClassesDeclarations
	private enum enPrgCtrl
	{
		Null = 0,
		Idle,
		Move,
		
	};
	
	public struct stViewSize
	{
		public float pWidth;
		public float pHeight;
		
		public void mSetCurrent(float aOrthographicSize, float aAspectRatio)
		{
			// The visible height is twice the orthographic size, and the width follows from the
			// aspect ratio. Size 30 at aspect 0.6 gives 36 wide by 60 high.
			pHeight = 2 * aOrthographicSize;
			pWidth = pHeight * aAspectRatio;
		}
	};
	
	/// <summary>
	/// Start sets front and back to the view width, and top and bottom to the view height.
	/// </summary>
	public struct stAperture
	{
		public float pFront;
		public float pBack;
		public float pTop;
		public float pBottom;
	};
#endregion
#region StructsClassesAndVariables
	private enPrgCtrl pPrgCtrl;
	private bool pEnabled;
	private Transform pTransform;
	private float pScaleHeight;
#endregion
#region PublicVariables
	[HideInInspector] public stViewSize pViewSize;
	[HideInInspector] public stAperture pAperture;
	[HideInInspector] public float pAR;
	public Camera pCamera;
	public Texture2D sharePictureGrab;
	/// <summary>
	/// Set by RequestGrabScreen and cleared at the next capture, so each request copies exactly one
	/// frame.
	/// </summary>
	bool pGrabScreen;
	[HideInInspector] public int pTextureGrabRect;
#endregion
#region PrivateVariables
	private readonly Vector3 cDEFAULT_POS = new Vector3(0.0f, -8.0f, 20.0f);
	private readonly Vector3 cDEFAULT_ROT = new Vector3(20.0f, 180.0f, 0.0f);
#endregion

	public void RequestGrabScreen ()
	{
		pGrabScreen = true;
	}
	
	private void Awake()
	{
		Application.targetFrameRate = clGameDefs.cTARGET_FRAME_RATE;
		
		pTransform = transform;
		
		GameObject lCamera = gameObject;
		clGameRefs.pMainCamera = new clGenericHolder<clMainCamera>();
		clGameRefs.pMainCamera.mAssign(ref lCamera);

		// The value is 256, or 128 when either screen side is under 512 pixels.
		pTextureGrabRect = 256;
		if (Screen.width < 512 || Screen.height < 512)
		{
			pTextureGrabRect = 128;
		}
		sharePictureGrab = new Texture2D( Screen.width, Screen.height, TextureFormat.RGB24, false );
		if (!sharePictureGrab)
		{
			Debug.Log("ERROR: Unable to initialize texture for screen grabbing!");
		}
	}
	
	private void Start()
	{
		// These are separate ifs, so the last threshold met wins. Aspect 0.61 ends at 30, 0.8 ends
		// at 27.8, and anything under 0.56 keeps the size set in the Inspector.
		if (pCamera.aspect >= 0.56f)
		{
			pCamera.orthographicSize = 32;
		}
		if (pCamera.aspect >= 0.58f)
		{
			pCamera.orthographicSize = 30.8f;
		}
		if (pCamera.aspect >= 0.60f)
		{
			pCamera.orthographicSize = 30;
		}
		if (pCamera.aspect >= 0.62f)
		{
			pCamera.orthographicSize = 28.8f;
		}
		if (pCamera.aspect >= 0.66f)
		{
			pCamera.orthographicSize = 27.0f;
		}
		if (pCamera.aspect >= 0.75f)
		{
			pCamera.orthographicSize = 27.8f;
		}
		
		pViewSize.mSetCurrent(pCamera.orthographicSize, pCamera.aspect);
		pAperture.pBack = pViewSize.pWidth;
		pAperture.pFront = pViewSize.pWidth;
		pAperture.pTop = pViewSize.pHeight;
		pAperture.pBottom = pViewSize.pHeight;
		
		pEnabled = true;
	}
	
	private void Update()
	{
		// Both states are empty, so nothing moves whether or not the game is paused.
		if (pEnabled && !clGameData.pPaused)
		{
			switch (pPrgCtrl)
			{
			case enPrgCtrl.Idle:
				break;
			case enPrgCtrl.Move:
				break;
			}
		}
	}

	void OnPostRender(){
		if(pGrabScreen)
		{
			pGrabScreen = false;

			// This runs after the camera has rendered, so it reads the finished frame. Apply
			// uploads the pixels to the texture.
			sharePictureGrab.ReadPixels(new Rect(0,0,Screen.width,Screen.height),0,0,false);
			sharePictureGrab.Apply();
		}
	}	
}
