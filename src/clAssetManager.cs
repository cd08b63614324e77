/*
 * Keeps a reusable pool of game objects for four element kinds (enemies, hazards, items, props),
 * loading prefabs from Resources by path. mPerformCache is meant to be called once per step,
 * filling one kind per call and returning true while steps remain. To spawn, callers call
 * mCreateAsset, which reuses an inactive object with the matching name or instantiates a new
 * inactive one. They then call mSetAssetProperties or mSetAssetDefaults, which act on the object
 * mCreateAsset left selected. That order matters because every step goes through the shared
 * pCurrent selection, which also caches the last chosen kind.
 */
using UnityEngine;
using System.Collections.Generic;

public class clAssetManager : MonoBehaviour
{
	private const bool cCACHE_ASSETS = true; 
	private const int cCACHE_ASSETS_TYPE_COUNT = 4;

	/// <summary>
	/// Slot numbers used only by the parameterless mDisableAssetList to pick which list it scans on
	/// each call.
	/// </summary>
	private const int cASSETLIST_TYPE_COUNT = 4;
	private const int cASSETLIST_ENEMIES    = 0;
	private const int cASSETLIST_HAZARDS    = 1;
	private const int cASSETLIST_ITEMS      = 2;
	private const int cASSETLIST_PROPS      = 3;
	/// <summary>
	/// Number of mPerformCache steps; it matches the four cases there, one per element kind.
	/// </summary>
	public const int cLOAD_ASSET_STEP_COUNT = 4;

	/// <summary>
	/// The pickup effect is the one prop, so it comes from the prop list.
	/// </summary>
	public enum enType		{ Assets = clGameDefs.cGAME_ELEMENT_PROP };
	public enum enAssetID	{ Points = clPropDefs.cPROP_A };

	/// <summary>
	/// An entry caches the transform and the clMonoBase script next to the object, so later calls
	/// avoid repeated GetComponent lookups; pScript is null when the prefab has no such component.
	/// </summary>
	public struct stAsset
	{
		public GameObject		pGameObject;
		public Transform		pTransform;
		public clMonoBase		pScript;
	}
	private List<stAsset> pEnemies = new List<stAsset>();
	private List<stAsset> pHazards = new List<stAsset>();
	private List<stAsset> pItems = new List<stAsset>();
	private List<stAsset> pProps = new List<stAsset>();

	/// <summary>
	/// Selection state shared by every public call. It holds the list, type, definitions and path
	/// of the last chosen kind, plus pIndex, the pooled entry to act on next (-1 means none).
	/// </summary>
	public struct stCurrent
	{
		public List<stAsset>	pList;
		public int				pType;
		public clGameDefs.stElementDef[] pTypesDef;
		public string			pAssetPath;
		public int				pIndex;
	}
	private stCurrent pCurrent;

	/// <summary>
	/// Next list for mDisableAssetList to scan; it cycles 0, 1, 2, 3, 0.
	/// </summary>
	private int pListIndex;

	/// <summary>
	/// Next mPerformCache step; Start sets it to 0.
	/// </summary>
	private int pCacheIndex;

	/// <summary>
	/// Setting pType to -1 matches no kind, so the next mGetListByType call always runs its switch
	/// again.
	/// </summary>
	private void mResetCurrent()
	{
		this.pCurrent.pList = null;
		this.pCurrent.pType = -1;
		this.pCurrent.pTypesDef = null;
		this.pCurrent.pAssetPath = null;
		this.pCurrent.pIndex = -1;

	}

	/// <summary>
	/// When aType is already selected this is only a compare, so repeated spawns of one kind skip
	/// the switch. An unknown type clears the selection, leaving pList null, and callers check for
	/// that.
	/// </summary>
	private void mGetListByType(int aType)
	{
		if (this.pCurrent.pType != aType)
		{
			switch (aType)
			{
				case clGameDefs.cGAME_ELEMENT_ENEMY:
					this.pCurrent.pList = this.pEnemies;
					this.pCurrent.pType = clGameDefs.cGAME_ELEMENT_ENEMY;
					this.pCurrent.pTypesDef = clEnemyDefs.cTYPES_DEF;
					this.pCurrent.pAssetPath = clEnemyDefs.cASSET_PATH;
					break;
				case clGameDefs.cGAME_ELEMENT_HAZARD:
					this.pCurrent.pList = this.pHazards;
					this.pCurrent.pType = clGameDefs.cGAME_ELEMENT_HAZARD;
					this.pCurrent.pTypesDef = clHazardDefs.cTYPES_DEF;
					this.pCurrent.pAssetPath = clHazardDefs.cASSET_PATH;
					break;
				case clGameDefs.cGAME_ELEMENT_ITEM:
					this.pCurrent.pList = this.pItems;
					this.pCurrent.pType = clGameDefs.cGAME_ELEMENT_ITEM;
					this.pCurrent.pTypesDef = clItemDefs.cTYPES_DEF;
					this.pCurrent.pAssetPath = clItemDefs.cASSET_PATH;
					break;
				case clGameDefs.cGAME_ELEMENT_PROP:
					this.pCurrent.pList = this.pProps;
					this.pCurrent.pType = clGameDefs.cGAME_ELEMENT_PROP;
					this.pCurrent.pTypesDef = clPropDefs.cTYPES_DEF;
					this.pCurrent.pAssetPath = clPropDefs.cASSET_PATH;
					break;

				default:
					this.mResetCurrent();
					break;
			}
		}
	}

	/// <summary>
	/// Appends the object and stamps type and ID on its script. It then points pIndex at the new
	/// last entry (a list of 3 makes it 3), so the following setter call acts on the new object.
	/// </summary>
	private void mAddAsset(int aType, int aID, ref GameObject aGameObject)
	{
		this.mGetListByType(aType);

		if (this.pCurrent.pList != null)
		{
			//Add Asset
			stAsset pAsset = new stAsset();
			pAsset.pGameObject = aGameObject;
			pAsset.pTransform = aGameObject.transform;
			pAsset.pScript = aGameObject.GetComponent<clMonoBase>();
			if (pAsset.pScript != null)
			{
				pAsset.pScript.pType = aType;
				pAsset.pScript.pID = aID;
			}
			this.pCurrent.pList.Add(pAsset);

			//Set Current List & Index
			this.pCurrent.pIndex = this.pCurrent.pList.Count - 1;
		}
	}

	//############################################################################################################################
	//	Cache System
	//############################################################################################################################
	private void mCreateAssetCache(int aType, int aStartIdx, int aAssetCount, string aAssetPath, clGameDefs.stElementDef[] aAssetDef, int aElementCount, bool aWarmUp)
	{
		// The outer loop repeats the whole set aElementCount times. The inner loop covers
		// definition indexes from aStartIdx up to, but not including, aAssetCount. mPerformCache
		// passes 0, the type count and 1, which gives one instance of each type.
		for (int l = 0; l < aElementCount; l++)
		{
			for (int k = aStartIdx; k < aAssetCount; k++)
			{
				string pPath = aAssetPath + aAssetDef[k].pAssetPath;
				// The as-cast yields null when the instance is not a GameObject, and the check
				// below then skips it.
				GameObject pGameObject = Instantiate(Resources.Load(pPath)) as GameObject;
				if (pGameObject != null)
				{
					// The definition name is what mGetAssetIndex compares to find reusable
					// objects, so renaming here would stop reuse.
					pGameObject.name = aAssetDef[k].pName;
					pGameObject.transform.parent = clGameRefs.pPlayfield.mGetParentFolder(aType);
					pGameObject.transform.position = new Vector3(0,0,0);
					// mPerformCache passes true, so cached objects start active. mGetAssetIndex
					// will not hand them out until something deactivates them.
					pGameObject.SetActive(aWarmUp);
					this.mAddAsset(aType, aAssetDef[k].pID, ref pGameObject);
				}
			}
		}
	}

	/// <summary>
	/// Spreads loading over several calls, one kind per call. pCacheIndex goes 0 to 1 (true), and
	/// so on up to 3 to 4, where it returns false. Further calls match no case and only increment.
	/// </summary>
	public bool mPerformCache()
	{
		switch (this.pCacheIndex)
		{
			case 0:
				this.mCreateAssetCache(clGameDefs.cGAME_ELEMENT_ENEMY, 0, clEnemyDefs.cTYPE_COUNT, clEnemyDefs.cASSET_PATH, clEnemyDefs.cTYPES_DEF, 1, true);
				break;
			case 1:
				this.mCreateAssetCache(clGameDefs.cGAME_ELEMENT_HAZARD, 0, clHazardDefs.cTYPE_COUNT, clHazardDefs.cASSET_PATH, clHazardDefs.cTYPES_DEF, 1, true);
				break;
			case 2:
				this.mCreateAssetCache(clGameDefs.cGAME_ELEMENT_ITEM, 0, clItemDefs.cTYPE_COUNT, clItemDefs.cASSET_PATH, clItemDefs.cTYPES_DEF, 1, true);
				break;
			case 3:
				this.mCreateAssetCache(clGameDefs.cGAME_ELEMENT_PROP, 0, clPropDefs.cTYPE_COUNT, clPropDefs.cASSET_PATH, clPropDefs.cTYPES_DEF, 1, true);
				break;
		}

		this.pCacheIndex++;

		return this.pCacheIndex < cLOAD_ASSET_STEP_COUNT;
	}

	/// <summary>
	/// Scans one list per call and hides active objects that have moved below the camera view. The
	/// bound is minus half the view height minus 1, so a view height of 10 gives -6.
	/// </summary>
	private void mDisableAssetList()
	{
		List<stAsset> pList = null;
		switch (this.pListIndex)
		{
			case cASSETLIST_ENEMIES:	pList = this.pEnemies; break;
			case cASSETLIST_HAZARDS:	pList = this.pHazards; break;
			case cASSETLIST_ITEMS:  	pList = this.pItems; break;
			case cASSETLIST_PROPS:  	pList = this.pProps; break;
		}

		if (pList != null)
		{
			float pOffset = clGameRefs.pMainCamera.pScript.pViewSize.pHeight/2.0f + 1.0f;
			float pVerticleBounds = -(pOffset);
			for (int l = 0, n = pList.Count; l < n; l++)
			{
				if (pList[l].pGameObject != null)
				{
					if (pList[l].pGameObject.activeSelf)
					{
						if (pList[l].pTransform.position.y < pVerticleBounds)
						{
							pList[l].pGameObject.SetActive(false);
						}
					}
				}
			}
		}
		// Wraps from 3 back to 0, so four calls cover all four lists.
		this.pListIndex = (this.pListIndex + 1) < cASSETLIST_TYPE_COUNT ? (this.pListIndex + 1) : 0;
	}

	/// <summary>
	/// Linear search for the first inactive entry whose name equals the definition name for aID,
	/// using ordinal comparison; it sets pIndex to that slot or to -1. It relies on pCurrent
	/// already being selected for aType, and aID must be a valid index into pTypesDef.
	/// </summary>
	private void mGetAssetIndex(int aType, int aID)
	{
		var pList = this.pCurrent.pList;
		if (pList != null)
		{
			for (int l = 0, n = pList.Count; l < n; l++)
			{
				// Unity's == reports destroyed objects as null. Such entries are logged here and
				// skipped by the next check.
				if (pList[l].pGameObject == null)
				{
					UnityEngine.Debug.Log("Null: type: " + aType.ToString() + " id: " + aID.ToString() + " name: " + this.pCurrent.pTypesDef[aID].pName);
				}
				if (pList[l].pGameObject != null)
				{
					if (!pList[l].pGameObject.activeSelf)
					{
						if (string.Compare(pList[l].pTransform.name, this.pCurrent.pTypesDef[aID].pName, System.StringComparison.Ordinal) == 0)
						{
							this.pCurrent.pIndex = l;
							return;
						}
					}
				}
			}
		}
		this.pCurrent.pIndex = -1;
	}

	/// <summary>
	/// Deactivates each entry in the given list, with no null check on the objects.
	/// </summary>
	private void mDisableAssetList(ref List<stAsset> aList)
	{
		for (int i = 0, l = aList.Count; i < l; i++)
		{
			aList[i].pGameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Clears the selection and hides every pooled object; the objects stay in their lists so later
	/// spawns can reuse them.
	/// </summary>
	public void mReset()
	{
		this.mResetCurrent();
		this.mDisableAssetList(ref this.pEnemies);
		this.mDisableAssetList(ref this.pHazards);
		this.mDisableAssetList(ref this.pItems);
		this.mDisableAssetList(ref this.pProps);
	}

	/// <summary>
	/// Either path leaves the object inactive and selected. A reused object is moved to the origin;
	/// a new one is added through mAddAsset, which sets pIndex. If loading fails, pIndex stays -1,
	/// and the setter calls that follow do nothing.
	/// </summary>
	public void mCreateAsset(int aType, int aID)
	{
		this.mGetListByType(aType);
		this.mGetAssetIndex(aType, aID);

		if (this.pCurrent.pList != null)
		{
			if (this.pCurrent.pIndex > -1)
			{
				int pIdx = this.pCurrent.pIndex;
				this.pCurrent.pList[pIdx].pTransform.position = new Vector3(0,0,0);
				this.pCurrent.pList[pIdx].pGameObject.SetActive(false);
			}
			else
			{
				string pPath = this.pCurrent.pAssetPath + this.pCurrent.pTypesDef[aID].pAssetPath;
				GameObject pGameObject = Instantiate(Resources.Load(pPath)) as GameObject;
				if (pGameObject != null)
				{
					pGameObject.name = this.pCurrent.pTypesDef[aID].pName;
					pGameObject.transform.parent = clGameRefs.pPlayfield.mGetParentFolder(aType);
					pGameObject.transform.position = new Vector3(0,0,0);
					pGameObject.SetActive(false);
					this.mAddAsset(aType, aID, ref pGameObject);
				}
			}
		}
		else
		{
			UnityEngine.Debug.Log("Null List");
		}
	}

	/// <summary>
	/// Acts on the entry mCreateAsset selected. It writes type and ID, places the object with
	/// identity rotation and only then activates it.
	/// </summary>
	public void mSetAssetProperties(int aType, int aID, Vector3 aPosition)
	{
		if ((this.pCurrent.pList != null) && (this.pCurrent.pIndex > -1))
		{
			int pIdx = this.pCurrent.pIndex;
			if (this.pCurrent.pList[pIdx].pScript != null)
			{
				this.pCurrent.pList[pIdx].pScript.pType = aType;
				this.pCurrent.pList[pIdx].pScript.pID = aID;

			}
			this.pCurrent.pList[pIdx].pTransform.position = aPosition;
			this.pCurrent.pList[pIdx].pTransform.rotation = Quaternion.identity;
			this.pCurrent.pList[pIdx].pGameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Same as the overload above, but with an explicit rotation.
	/// </summary>
	public void mSetAssetProperties(int aType, int aID, Vector3 aPosition, Quaternion aRotation)
	{
		if ((this.pCurrent.pList != null) && (this.pCurrent.pIndex > -1))
		{
			int pIdx = this.pCurrent.pIndex;
			if (this.pCurrent.pList[pIdx].pScript != null)
			{
				this.pCurrent.pList[pIdx].pScript.pType = aType;
				this.pCurrent.pList[pIdx].pScript.pID = aID;

			}
			this.pCurrent.pList[pIdx].pTransform.position = aPosition;
			this.pCurrent.pList[pIdx].pTransform.rotation = aRotation;
			this.pCurrent.pList[pIdx].pGameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Returns the selected pooled object, or null when nothing is selected.
	/// </summary>
	public GameObject mGetAssetGameObject()
	{
		if ((this.pCurrent.pList != null) && (this.pCurrent.pIndex > -1))
		{
			int pIdx = this.pCurrent.pIndex;
			return this.pCurrent.pList[pIdx].pGameObject;
		}
		return null;
	}

	/// <summary>
	/// Activates the object before calling mDefaults, so the script's setup runs on an active
	/// object. Without a script the object stays inactive and only a log line is written.
	/// </summary>
	public void mSetAssetDefaults(int aType, int aID, Vector3 aPosition)
	{
		if ((this.pCurrent.pList != null) && (this.pCurrent.pIndex > -1))
		{
			int pIdx = this.pCurrent.pIndex;
			if (this.pCurrent.pList[pIdx].pScript != null)
			{
				this.pCurrent.pList[pIdx].pGameObject.SetActive(true);
				this.pCurrent.pList[pIdx].pScript.mDefaults(aType, aID, aPosition);
			}
			else
			{
				UnityEngine.Debug.Log("Null with Type: " + this.pCurrent.pType.ToString() + " Idx: " + pIdx);
			}
		}
	}

	public void mSetAssetDefaults(int aType, int aID, Vector3 aPosition, clMonoBase.enBehavior aBehavior, clMonoBase.enDirection aDirection, clMonoBase.stSettings aSettings)
	{
		if ((this.pCurrent.pList != null) && (this.pCurrent.pIndex > -1))
		{
			int pIdx = this.pCurrent.pIndex;
			if (this.pCurrent.pList[pIdx].pScript != null)
			{
				this.pCurrent.pList[pIdx].pGameObject.SetActive(true);
				this.pCurrent.pList[pIdx].pScript.mDefaults(aType, aID, aPosition, aBehavior, aDirection, aSettings);
			}
			else
			{
				UnityEngine.Debug.Log("Null with Type: " + this.pCurrent.pType.ToString() + " Idx: " + pIdx);
			}
		}
	}


	void Start()
	{
		this.pCacheIndex = 0;
		this.mResetCurrent();
	}

	void Update()
	{

	}
}
