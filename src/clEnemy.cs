using UnityEngine;

/// <summary>
/// Common base that the lettered enemy types derive from.
/// </summary>
public class clEnemy : clMonoBase
{
	public enum enView
	{
		Null,
		In
	}
	[HideInInspector] public enView pView;

	/// <summary>
	/// Sets pView to In once the element has come past the entry line into the play area.
	/// </summary>
	protected void mScreenEnter()
	{
		if (pView != enView.In)
		{
			float lZ = pTransform.localPosition.z;
			if ((lZ < clGameDefs.cELEMENT_ENTER_POSITION_Z) && (lZ > clGameDefs.cELEMENT_EXIT_POSITION_Z))
			{
				pView = enView.In;
			}
		}
	}
}
