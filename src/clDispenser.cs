/*
 * Spawns hazards, items and enemies ahead of the player through clAssetManager. Start builds
 * shuffled ID sequences and pre-places roadside hazards from z 0 up to the entry line. While
 * enabled, Update runs mProcess for two roadside streams and then mMiddle for the central stream.
 * Each stream adds frame time to a timer and fires once that timer passes its release value,
 * keeping the overshoot. Nothing spawns while game speed is 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class clDispenser : MonoBehaviour
{
	enum enPrgCtrl
	{
		Null,
		Process
	}
	private enPrgCtrl  pPrgCtrl;

	private bool pEnabled;
	private clAssetManager pAssetManager;

	public struct stSide
	{
		public float pTime;
		public float pRelease;
	}
	/// <summary>
	/// Two roadside timers: index 0 spawns at positive x and index 1 at negative x.
	/// </summary>
	private stSide[] pSide;
	private stSide   pMiddle;

	/// <summary>
	/// A per-kind spawn source: a shuffled ID array, the read position in it, and the kind's own
	/// timer and release value.
	/// </summary>
	struct stAsset
	{
		public int   pIdx;
		public float pTime;
		public float pRelease;
		public int[] pArray;
	}

	/// <summary>
	/// pCount counts middle ticks for aiming at the player. pSpeedTime grows up to 0.25, shortening
	/// enemy and hazard gaps and lengthening item gaps.
	/// </summary>
	struct stSpawn
	{
		public int   pCount;
		public float pSpeedTime;
	}
	stSpawn pSpawn;

	stAsset pHazards;
	stAsset pItems;
	stAsset pEnemies;

	//############################################################################################################################
	//Data Manager
	//############################################################################################################################
	private void mCreateAsset(int aType, int aID, Vector3 aPosition)
	{
		//Asset
		pAssetManager.mCreateAsset(aType, aID);
		// This must follow mCreateAsset, which leaves the chosen pooled object selected for this
		// call to activate and set up.
		pAssetManager.mSetAssetDefaults(aType, aID, aPosition);
	}


	/// <summary>
	/// Lines each roadside with hazard B from z 0 forward, using gaps of 15 to 25 on the positive
	/// side and 15 to 20 on the negative side. A side stops at the entry z or after 50 objects.
	/// Gaps of 20 then 18 give z values 0, 20, 38 and so on.
	/// </summary>
	private void mSceneReady()
	{
		float pDistance = 0;
		for (int i = 0; i < 50; i++)
		{
			float pPosX = UnityEngine.Random.Range(7.5f, 25);
			Vector3   pPosition  = new Vector3(pPosX, 0, pDistance);
			this.mCreateAsset(clGameDefs.cGAME_ELEMENT_HAZARD, clHazardDefs.cHAZARD_B, pPosition);
			pDistance += UnityEngine.Random.Range(15, 25.0f);
			if (pDistance >= clGameDefs.cELEMENT_ENTER_POSITION_Z)
			{
				break;
			}
		}

		pDistance = 0;
		for (int i = 0; i < 50; i++)
		{
			float pPosX = UnityEngine.Random.Range(-10.0f, -25.0f);
			Vector3   pPosition  = new Vector3(pPosX, 0, pDistance);
			this.mCreateAsset(clGameDefs.cGAME_ELEMENT_HAZARD, clHazardDefs.cHAZARD_B, pPosition);
			pDistance += UnityEngine.Random.Range(15, 20.0f);
			if (pDistance >= clGameDefs.cELEMENT_ENTER_POSITION_Z)
			{
				break;
			}
		}
	}

	/// <summary>
	/// Builds a shuffled multiset: IDs 0 to aElementCount-1, each repeated aRepeatCount times,
	/// drawn without replacement into aArray. The array must hold at least
	/// aElementCount*aRepeatCount slots, or the write goes out of range; any slots beyond that keep
	/// their old values.
	/// </summary>
	private void mFillAssetArray(ref int[] aArray, int aElementCount, int aRepeatCount)
	{
		int pArrayIdx = 0;
		int pRandIndex = 0;
		List<int> pIndexList = new List<int>();
		for (int i = 0; i < aRepeatCount; i++)
		{
			for (int l = 0; l < aElementCount; l++)
			{
				pIndexList.Add(l);
			}
		}

		// Reseeds Unity's global random state from the clock, which affects every other Random
		// user too.
		UnityEngine.Random.InitState((int)System.DateTime.Now.Ticks);
		while(pIndexList.Count > 0)
		{
			pRandIndex = UnityEngine.Random.Range(0, pIndexList.Count);
			aArray[pArrayIdx] = pIndexList[pRandIndex];
			pArrayIdx++;
			pIndexList.RemoveAt(pRandIndex);
		}
	}

	/// <summary>
	/// Fires one middle tick per release interval: 1 second at first, then a random 0.25 to 0.5. On
	/// each tick the three kind timers advance and at most one spawn happens, in this priority:
	/// item, then enemy, then hazard from the shuffle, then hazard B as a fallback.
	/// </summary>
	private void mMiddle()
	{
		if (clGameData.pGame.pSpeed == 0.0f) {return;}

		this.pMiddle.pTime += Time.deltaTime;
		if (this.pMiddle.pTime >= this.pMiddle.pRelease)
		{
			this.pSpawn.pCount++;

			// Kind timers advance only by the elapsed middle-tick time, so their release values
			// are compared against time gathered tick by tick.
			this.pHazards.pTime += this.pMiddle.pTime;
			this.pItems.pTime   += this.pMiddle.pTime;
			this.pEnemies.pTime += this.pMiddle.pTime;

			// Subtracting the release rather than zeroing keeps the overshoot for the next
			// interval.
			this.pMiddle.pTime = this.pMiddle.pTime - this.pMiddle.pRelease;
			this.pMiddle.pRelease = UnityEngine.Random.Range(0.25f, 0.5f);

			float pPosX = UnityEngine.Random.Range(-10.0f, 5.0f);
			int pAssetID = clHazardDefs.cHAZARD_B;
			Vector3 pPosition = new Vector3(pPosX, 0, clGameDefs.cELEMENT_ENTER_POSITION_Z);

			//Items
			if (this.pItems.pTime > this.pItems.pRelease)
			{
				this.pItems.pTime = this.pItems.pTime - this.pItems.pRelease;
				// At the 0.25 cap the item gap range becomes 1.75 to 2.75.
				this.pItems.pRelease = UnityEngine.Random.Range(1.5f + this.pSpawn.pSpeedTime, 2.5f + this.pSpawn.pSpeedTime);
				int pIndex = this.pItems.pArray[this.pItems.pIdx];
				this.pItems.pIdx++;
				// After the last shuffled ID is read, the position wraps and the array is
				// reshuffled.
				if (this.pItems.pIdx >= this.pItems.pArray.Length)
				{
					this.pItems.pIdx = 0;
					this.mFillAssetArray(ref this.pItems.pArray, clItemDefs.cTYPE_COUNT, 10);
				}
				this.mCreateAsset(clGameDefs.cGAME_ELEMENT_ITEM, pIndex, pPosition);
				// Returning ends this tick, so the player-aim step and pSpeedTime growth are
				// skipped; pCount keeps counting.
				return;
			}

			// On a non-item tick, once more than two ticks have gathered, the spawn moves to the
			// player's x and the counter restarts.
			if (this.pSpawn.pCount > 2)
			{
				this.pSpawn.pCount = 0;
				pPosition = new Vector3(clGameData.pPlayer.pPosition.x, 0, clGameDefs.cELEMENT_ENTER_POSITION_Z);
			}

			//Enemies
			if (this.pEnemies.pTime > this.pEnemies.pRelease)
			{
				this.pEnemies.pTime = this.pEnemies.pTime - this.pEnemies.pRelease;
				// At the 0.25 cap the enemy gap range becomes 4.75 to 9.75.
				this.pEnemies.pRelease = UnityEngine.Random.Range(5.0f - this.pSpawn.pSpeedTime, 10.0f - this.pSpawn.pSpeedTime);
				pAssetID = this.pEnemies.pArray[this.pEnemies.pIdx];
				this.mCreateAsset(clGameDefs.cGAME_ELEMENT_ENEMY, pAssetID, pPosition);
				this.pEnemies.pIdx++;
				if (this.pEnemies.pIdx >= this.pEnemies.pArray.Length)
				{
					this.pEnemies.pIdx = 0;
					this.mFillAssetArray(ref this.pEnemies.pArray, clEnemyDefs.cTYPE_COUNT, 10);
				}
				return;
			}

			//Barricades
			if (this.pHazards.pTime > this.pHazards.pRelease)
			{
				this.pHazards.pTime = this.pHazards.pTime - this.pHazards.pRelease;
				// At the 0.25 cap the hazard gap range becomes 0.5 to 1.0.
				this.pHazards.pRelease = UnityEngine.Random.Range(0.75f - this.pSpawn.pSpeedTime, 1.25f - this.pSpawn.pSpeedTime);
				pAssetID = this.pHazards.pArray[this.pHazards.pIdx];
				this.mCreateAsset(clGameDefs.cGAME_ELEMENT_HAZARD, pAssetID, pPosition);
				this.pHazards.pIdx++;
				if (this.pHazards.pIdx >= this.pHazards.pArray.Length)
				{
					this.pHazards.pIdx = 0;
					this.mFillAssetArray(ref this.pHazards.pArray, clHazardDefs.cTYPE_COUNT, 1);
				}
				return;
			}
			
			// pAssetID is still hazard B here, since no branch above reached this line after
			// changing it.
			this.mCreateAsset(clGameDefs.cGAME_ELEMENT_HAZARD, pAssetID, pPosition);

			// Grows only on fallback ticks, by 0.1 times that frame's deltaTime, then clamps at
			// 0.25.
			this.pSpawn.pSpeedTime += 0.1f * Time.deltaTime;
			if (this.pSpawn.pSpeedTime > 0.25f) { this.pSpawn.pSpeedTime = 0.25f; }
		}
	}

	/// <summary>
	/// pSide entries start at zero, so with a release of 0 each side fires on its first frame with
	/// nonzero speed. After that each side fires every 0.25 to 0.5 seconds.
	/// </summary>
	private void mProcess()
	{
		if (clGameData.pGame.pSpeed == 0.0f) {return;}

		//Left
		this.pSide[0].pTime += Time.deltaTime;
		if (this.pSide[0].pTime > this.pSide[0].pRelease)
		{
			this.pSide[0].pTime = this.pSide[0].pTime - this.pSide[0].pRelease;
			this.pSide[0].pRelease = UnityEngine.Random.Range(0.25f, 0.5f);

			float pPosX = UnityEngine.Random.Range(10.0f, 25.0f);
			Vector3 pPosition = new Vector3(pPosX, 0, clGameDefs.cELEMENT_ENTER_POSITION_Z);

			this.mCreateAsset(clGameDefs.cGAME_ELEMENT_HAZARD, clHazardDefs.cHAZARD_B, pPosition);

		}

		//Right
		this.pSide[1].pTime += Time.deltaTime;
		if (this.pSide[1].pTime > this.pSide[1].pRelease)
		{
			this.pSide[1].pTime = this.pSide[1].pTime - this.pSide[1].pRelease;
			this.pSide[1].pRelease = UnityEngine.Random.Range(0.25f, 0.5f);

			float pPosX = UnityEngine.Random.Range(-15.0f, -27.0f);
			Vector3 pPosition = new Vector3(pPosX, 0, clGameDefs.cELEMENT_ENTER_POSITION_Z);

			this.mCreateAsset(clGameDefs.cGAME_ELEMENT_HAZARD, clHazardDefs.cHAZARD_B, pPosition);

		}
	}

	/// <summary>
	/// pEnabled starts false, so nothing spawns until this is called with true.
	/// </summary>
	public void mEnabled(bool aEnabled)
	{
		this.pEnabled = aEnabled;
	}

	//############################################################################################################################
	//Init Manager
	//############################################################################################################################
	void Start()
	{
		// clGameRefs.pAssetManager must already be set when this Start runs.
		this.pAssetManager = clGameRefs.pAssetManager;

		this.pSide = new stSide[2];

		this.pMiddle.pRelease = 1.0f;

		// The array sizes must fit the type count times the repeat count passed to
		// mFillAssetArray.
		pItems    = new stAsset();
		this.pItems.pRelease = UnityEngine.Random.Range(3.5f, 7.5f);
		this.pItems.pArray = new int[30];
		this.mFillAssetArray(ref pItems.pArray, clItemDefs.cTYPE_COUNT, 10);

		pEnemies  = new stAsset();
		this.pEnemies.pRelease = UnityEngine.Random.Range(4.5f, 10.0f);
		this.pEnemies.pArray = new int[20];
		this.mFillAssetArray(ref pEnemies.pArray, clEnemyDefs.cTYPE_COUNT, 10);

		pHazards  = new stAsset();
		this.pHazards.pRelease = UnityEngine.Random.Range(2.5f, 7.0f);
		this.pHazards.pArray = new int[13];
		this.mFillAssetArray(ref pHazards.pArray, clHazardDefs.cTYPE_COUNT, 1);


		// Roadside hazards are placed before switching to Process, so the road is filled before
		// streaming starts.
		this.mSceneReady();
		this.pPrgCtrl = enPrgCtrl.Process;
	}

	//############################################################################################################################
	//Update Manager
	//############################################################################################################################
	void Update()
	{
		if (this.pEnabled)
		{
			switch (this.pPrgCtrl)
			{
				case enPrgCtrl.Process:
					this.mProcess();
					this.mMiddle();
					break;
			}
		}
		else
		{

		}
	}

}
