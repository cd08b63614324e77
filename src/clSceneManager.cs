/*
 * Spawns level elements from the pattern manager as the player advances. mGenerateScene reads the
 * current pattern element, spawns it once clGameData.pProperties.pMeters reaches its position, and
 * moves to the next entry. Start runs one pass and then sits idle. Update repeats the pass every
 * frame only after mModeBuilding, and only while this component is enabled and the game is
 * running.
 */
using UnityEngine;

public class clSceneManager : MonoBehaviour
{
	private enum enPrgCtrl
	{
		Null,
		Idle,
		Building
	}
	private enPrgCtrl pPrgCtrl;
	private bool pEnabled;
	private float pDeltaTime;
	private Transform pCamera;
	private clPatternManager pPatternManager;
	private clAssetManager pAssetManager;
	//
	// PRIVATE
	//
	private void mCreateAsset(int aType,int aID,Vector3 aPosition)
	{
		pAssetManager.mCreateAsset(aType,aID);
		pAssetManager.mSetAssetDefaults(aType,aID,aPosition);
	}
	private void mCreateAsset(int aType,int aID,Vector3 aPosition,float aAngle,clMonoBase.enBehavior aBehavior,clMonoBase.enDirection aDirection,clMonoBase.stSettings aSettings)
	{
		pAssetManager.mCreateAsset(aType,aID);
		pAssetManager.mSetAssetDefaults(aType,aID,aPosition,aBehavior,aDirection,aSettings);
	}
	private void mSceneReady()
	{}
	public void mGenerateScene()
	{
		pPatternManager.mProcess();
		// Keeps spawning until an element is not yet due or the pattern manager turns enabled, so
		// several elements due in the same frame all spawn together.
		while(true)
		{
			if(!pPatternManager.pEnabled)
			{
				Vector3 lPosition = new Vector3(pPatternManager.pElement.pPosition.pX
										       ,pPatternManager.pElement.pPosition.pY
											   ,pPatternManager.pElement.pPosition.pZ
											   );
				// The pattern offset shifts element positions along z. For example, an element at
				// z 20 with offset 100 spawns once pMeters reaches 120.
				lPosition.z += pPatternManager.pOffset;
				if(clGameData.pProperties.pMeters >= lPosition.z)
				{
					// The element enters at a fixed z, whatever distance triggered it.
					lPosition.z = clGameDefs.cELEMENT_ENTER_POSITION_Z;
					int lType = pPatternManager.pElement.pType;
					int lID = pPatternManager.pElement.pID;
					float lAngle = pPatternManager.pElement.pAngle;
					clMonoBase.enBehavior lBehavior = (clMonoBase.enBehavior)pPatternManager.pElement.pBehavior;
					clMonoBase.enDirection lDirection = (clMonoBase.enDirection)pPatternManager.pElement.pDirection;
					clMonoBase.stSettings lSettings = new clMonoBase.stSettings();
					lSettings.pDistActive = pPatternManager.pElement.pSettings.pDistActive;
					lSettings.pTargetPosY = pPatternManager.pElement.pSettings.pTargetPosY;
					switch(lType)
					{
						case (int)clMonoBase.enType.Platform:
						{
							// Platforms and hazards use only position. Enemies, items and props
							// also get behavior, direction and settings.
							mCreateAsset(lType,lID,lPosition);
							break;
						}
						case (int)clMonoBase.enType.Hazard:
						{
							mCreateAsset(lType,lID,lPosition);
							break;
						}
						case (int)clMonoBase.enType.Enemy:
						{
							mCreateAsset(lType,lID,lPosition,lAngle,lBehavior,lDirection,lSettings);
							break;
						}
						case (int)clMonoBase.enType.Item:
						{
							mCreateAsset(lType,lID,lPosition,lAngle,lBehavior,lDirection,lSettings);
							break;
						}
						case (int)clMonoBase.enType.Prop:
						{
							mCreateAsset(lType,lID,lPosition,lAngle,lBehavior,lDirection,lSettings);
							break;
						}
						default:
						{
							Debug.Log("Unknown Type: " + lType);
							break;
						}
					}
					// Advances even for unknown types, so a bad entry is logged once and skipped.
					pPatternManager.mNextEntry();
				}
				else break;
			}
			else break;
		}
	}
	//
	// PUBLIC
	//
	public void mModeBuilding()
	{
		pPrgCtrl = enPrgCtrl.Building;
	}
	public void mEnabled(bool aEnable)
	{
		pEnabled = aEnable;
	}
	//
	// PRIVATE
	//
	void Start()
	{
		pCamera = clGameRefs.pMainCamera.pTransform;
		pAssetManager = clGameRefs.pAssetManager;
		pPatternManager = clGameRefs.pPatternManager;
		mSceneReady();
		// The first pass runs before the mode is Idle, so elements already due at the start are
		// spawned.
		mGenerateScene();
		pPrgCtrl = enPrgCtrl.Idle;
		pEnabled = true;
	}
	void Update()
	{
		if(pEnabled && clGameData.pGame.pRunning)
		{
			pDeltaTime = Time.deltaTime;
			switch(pPrgCtrl)
			{
				case enPrgCtrl.Null: 		break;
				case enPrgCtrl.Idle: 		break;
				// Only Building mode regenerates. Null and Idle do nothing each frame.
				case enPrgCtrl.Building: 	mGenerateScene(); break;
			}
		}
	}
}
