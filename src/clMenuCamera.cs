/*
 * Gives the menu camera's Camera component and visible size to other scripts. It registers through
 * clGameRefs.pMenuCamera, which clPlayer reads for screen-to-world conversion.
 */
using UnityEngine;

public class clMenuCamera : MonoBehaviour
{
#region Enums
	public enum enAR
	{
		Square = 0,
		Wide
	}
#endregion
#region StructsClassesDeclarations
	public struct stViewSizeInfo
	{
		public float pWidth;
		public float pHeight;
	}		
#endregion
#region StructsClassesAndVariables
	private bool pEnabled;
	private Transform pTransform;
#endregion
#region PublicVariables
	[HideInInspector] public Camera pCamera;
	[HideInInspector] public stViewSizeInfo pViewSize;
	[HideInInspector] public enAR pAR;
#endregion
#region PublicMethods
	public void mSetViewSize()
	{
		// The same formula as the main camera: height is twice the orthographic size, and width is
		// height times aspect.
		pViewSize.pHeight = 2 * pCamera.orthographicSize;
		pViewSize.pWidth = pViewSize.pHeight * pCamera.aspect;
	}
#endregion
#region PrivateMethods
	private void Awake()
	{
		pTransform = transform;
		pCamera = GetComponent<Camera>();

		// The object is looked up by name, so the scene object must be called "MenuCamera".
		GameObject lCamera = GameObject.Find("MenuCamera");
		clGameRefs.pMenuCamera = new clGenericHolder<clMenuCamera>();
		clGameRefs.pMenuCamera.mAssign(ref lCamera);
	}
	
	private void Start()
	{
		mSetViewSize();
	}
	
	private void Update()
	{
	}
#endregion
}
