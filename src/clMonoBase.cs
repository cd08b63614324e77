using UnityEngine;

/*---------------------------------------------------------------------------------------
 *
 * 	Class name:		clMonoBase
 * 
 *	Description:	Base of every pooled game element (platforms, items,
 *					hazards, enemies, props)
 *
---------------------------------------------------------------------------------------*/
public class clMonoBase : MonoBehaviour
{
	/// <summary>
	/// Element kinds; each value is the matching clGameDefs.cGAME_ELEMENT_* number.
	/// </summary>
	public enum enType
	{
		Player		= clGameDefs.cGAME_ELEMENT_PLAYER,
		Platform	= clGameDefs.cGAME_ELEMENT_PLATFORM,
		Item		= clGameDefs.cGAME_ELEMENT_ITEM,
		Barrier		= clGameDefs.cGAME_ELEMENT_BARRIER,
		Hazard		= clGameDefs.cGAME_ELEMENT_HAZARD,
		Enemy		= clGameDefs.cGAME_ELEMENT_ENEMY,
		Prop		= clGameDefs.cGAME_ELEMENT_PROP,
		Projectile	= clGameDefs.cGAME_ELEMENT_PROJECTILE,
		Particles	= clGameDefs.cGAME_ELEMENT_PARTICLE
	}
	public enum enBehavior
	{
		Null
	}
	public enum enDirection
	{
		Null
	}
	public struct stSettings
	{
		public float pDistActive;
		public float pTargetPosY;
	}

	[HideInInspector] public int			pType;
	[HideInInspector] public int			pID;
	[HideInInspector] public bool			pEnabled;
	[HideInInspector] public Transform		pTransform;
	[HideInInspector] public enBehavior		pBehavior;
	[HideInInspector] public enDirection	pDirection;
	[HideInInspector] public stSettings		pSettings;

	/// <summary>
	/// True until the first frame of the element has run.
	/// </summary>
	private bool pWarmUp;

	/// <summary>
	/// Places the element and enables it.
	/// </summary>
	public virtual void mDefaults(int aType, int aID, Vector3 aPosition)
	{
		pType = aType;
		pID = aID;
		pTransform.localPosition = aPosition;
		pEnabled = true;
	}

	public virtual void mDefaults(int aType, int aID, Vector3 aPosition, enBehavior aBehavior, enDirection aDirection, stSettings aSettings)
	{
		pBehavior = aBehavior;
		pDirection = aDirection;
		pSettings = aSettings;
		mDefaults(aType, aID, aPosition);
	}

	/// <summary>
	/// Called each frame by the element's Update. The cache leaves a new pool object active so its
	/// scripts run once; after that first frame it turns itself off unless mDefaults placed it.
	/// </summary>
	protected void mWarmUp()
	{
		if (pWarmUp)
		{
			pWarmUp = false;
			if (!pEnabled)
			{
				gameObject.SetActive(false);
			}
		}
	}

	protected void Awake()
	{
		pTransform = transform;
		pWarmUp = true;
	}
}
