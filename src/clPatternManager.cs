/*
 * Plays pattern entries from the deserialized clPatternDefs one element at a time. Awake loads the
 * definitions and shuffles a playback order per difficulty. After its delay, mProcess raises the
 * difficulty if due, selects the next entry in the shuffled order, exposes its first element in
 * pElement and disables itself. The caller reads pElement and calls mNextEntry for each further
 * element. Past the last element, the 1-second delay restarts and the cycle repeats.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

using UnityEngine;

public class clPatternManager : MonoBehaviour
{
	private const float cPATTERN_GAP = 3.0f;
	private const int   cPATTERN_START_INDEX = 0;

	[HideInInspector]public bool pEnabled;

	private clPatternDefs					pPatternDefs;
	private stPatternAction					pAction;
	private clPatternBase.enPatternDifficulty	pDifficulty;
	private clPatternBase.stPatternEntry		pPattern;
	public clPatternBase.stElementEntry		pElement;
	private stPatternCtrl					pPatternCtrl;
	private stPatterns						pPatterns;
	private stDistances						pDistances;
	public  float							pOffset;
	private float							pPatternDelay;

	//############################################################################################################################
	//	List Manager
	//############################################################################################################################

	private void mLoadPatternDefs()
	{
		// The definitions are stored as a .bytes asset, so they load as a TextAsset; a null result
		// makes the .bytes access throw.
		TextAsset assetTxt = Resources.Load(clPatternDefs.cPATH_FILE_LOAD) as TextAsset;
		Stream stream = new MemoryStream(assetTxt.bytes);

		BinaryFormatter formatter = new BinaryFormatter();
		this.pPatternDefs = (clPatternDefs)formatter.Deserialize(stream);
	}

	/// <summary>
	/// Resets the element cursor and starts normal patterns at easy, position 0.
	/// </summary>
	private void mSetStartingIndexes()
	{
		this.pPatternCtrl.pPattern = 0;
		this.pPatternCtrl.pElement = 0;

		this.pPatternCtrl.pNormal.pDifficulty = clPatternBase.cPATTERN_DIFF_EASY;
		this.pPatternCtrl.pNormal.pIndex = 0;
	}

	/// <summary>
	/// Fills the array with indexes in order; size 1 leaves the single slot at 0, which is the same
	/// result.
	/// </summary>
	private void mPatternSequencer(int aSize, int aDifficulty, ref int[] aPattern)
	{
		aPattern = new int[aSize];
		if (aSize > 1)
		{
			for(int a = 0; a < aSize; a++)
			{
				aPattern[a] = a;
			}
		}
	}

	/// <summary>
	/// Fisher-Yates-style draw of 0 to aSize-1 without replacement; size 1 gives {0} and size 0 an
	/// empty array. The length later sets where the play cursor wraps.
	/// </summary>
	private void mPatternMixer(int aSize, ref int[] aPattern)
	{
		aPattern = new int[aSize];
		if (aSize > 1)
		{
			int pIdxElement	= 0;
			int pIdxList	= 0;
			List<int> pIndexList = new List<int>();
			for(int i = 0; i < aSize; i++)
			{
				pIndexList.Add(i);
			}

			// Reseeds Unity's global random state from the clock.
			UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
			while(pIndexList.Count > 0)
			{
				pIdxList = UnityEngine.Random.Range(0, pIndexList.Count);
				aPattern[pIdxElement] = pIndexList[pIdxList];
				pIdxElement++;
				pIndexList.RemoveAt(pIdxList);
			}
		}
	}

	private void mPatternMixer()
	{
		if (this.pPatternDefs != null)
		{
			//Normal
			// Each difficulty gets its own shuffled playback order over the entries defined for
			// it.
			this.mPatternMixer(this.pPatternDefs.pNormal[clPatternBase.cPATTERN_DIFF_EASY].pPattern.Count, ref this.pPatterns.pNormal.pEasy);
			this.mPatternMixer(this.pPatternDefs.pNormal[clPatternBase.cPATTERN_DIFF_MEDIUM].pPattern.Count, ref this.pPatterns.pNormal.pMedium);
			this.mPatternMixer(this.pPatternDefs.pNormal[clPatternBase.cPATTERN_DIFF_HARD].pPattern.Count, ref this.pPatterns.pNormal.pHard);
		}
	}

	/// <summary>
	/// Restarts from easy with fresh shuffles and a 1-second delay, reusing the already loaded
	/// definitions.
	/// </summary>
	public void mReset()
	{
		this.pPatterns = new stPatterns();
		this.pPatternDelay = 1.0f;
		this.pOffset = 0;
		this.pAction.pPrevious = clPatternBase.enPatternAction.Null;
		this.pAction.pCurrent = clPatternBase.enPatternAction.Normal;
		this.pDifficulty = clPatternBase.enPatternDifficulty.Easy;

		this.mSetStartingIndexes();

		this.mPatternMixer();

		this.pDistances.pEnabled = true;
		this.pDistances.pPatternCount = 0;
		this.pEnabled = true;
	}

	/// <summary>
	/// Traced by pattern start: the 1st gives count 1 and stays easy. The 2nd gives count 2,
	/// switches to medium and sets count 1. The 3rd switches to hard. The 4th stays hard and turns
	/// checking off. So the sequence is one easy, one medium, then hard from there on.
	/// </summary>
	private void mSetDifficulty()
	{
		if (this.pDistances.pEnabled)
		{
			this.pDistances.pPatternCount++;
			if (this.pDistances.pPatternCount > 1)
			{
				switch (this.pPatternCtrl.pNormal.pDifficulty)
				{
					case clPatternBase.cPATTERN_DIFF_EASY:
						this.pDistances.pPatternCount = 1;
						this.pDifficulty = clPatternBase.enPatternDifficulty.Medium;
						this.pPatternCtrl.pNormal.pDifficulty = (int)this.pDifficulty;
						this.pPatternCtrl.pNormal.pIndex = 0;
						break;
					case clPatternBase.cPATTERN_DIFF_MEDIUM:
						this.pDistances.pPatternCount = 1;
						this.pDifficulty = clPatternBase.enPatternDifficulty.Hard;
						this.pPatternCtrl.pNormal.pDifficulty = (int)this.pDifficulty;
						this.pPatternCtrl.pNormal.pIndex = 0;
						break;
					case clPatternBase.cPATTERN_DIFF_HARD:
						this.pDistances.pPatternCount = 1;
						this.pDistances.pEnabled = false;
						break;
				}
			}
		}
	}

	public void mProcess()
	{
		if (this.pEnabled)
		{
			if (this.pPatternDelay > 0)
			{
				this.pPatternDelay -= Time.deltaTime;
			}
			else
			{
				clGameData.pProperties.pMeters = 0;
				this.mSetDifficulty();
				this.mSetPatternAction(ref this.pPatternDefs.pNormal, ref this.pPatterns.pNormal, ref this.pPatternCtrl.pNormal);
				// The chosen entry needs at least one element, or this index throws.
				this.pElement = this.pPattern.pElement[this.pPatternCtrl.pElement];
				// Staying disabled keeps mProcess idle until mNextEntry passes the last element.
				this.pEnabled = false;
			}
		}
	}

	/// <summary>
	/// Turns the play cursor into an entry index through the shuffled order for the current
	/// difficulty, and returns that order's length. An unknown difficulty leaves both outputs
	/// unchanged.
	/// </summary>
	private void mGetPattern
	(
		ref stPatternDiff aPatterns,
		ref stPatternInfo aPatternInfo,
		ref int aPatternEntryIdx,
		ref int aPatternSetLength
	)
	{
		int pIndex = aPatternInfo.pIndex;

		switch (aPatternInfo.pDifficulty)
		{
			case clPatternBase.cPATTERN_DIFF_EASY:
				aPatternEntryIdx	= aPatterns.pEasy[pIndex];
				aPatternSetLength	= aPatterns.pEasy.Length;
				break;
			case clPatternBase.cPATTERN_DIFF_MEDIUM:
				aPatternEntryIdx	= aPatterns.pMedium[pIndex];
				aPatternSetLength	= aPatterns.pMedium.Length;
				break;
			case clPatternBase.cPATTERN_DIFF_HARD:
				aPatternEntryIdx	= aPatterns.pHard[pIndex];
				aPatternSetLength	= aPatterns.pHard.Length;
				break;
		}
	}

	/// <summary>
	/// Records the cursor position, copies the chosen entry into pPattern and advances the cursor
	/// with wraparound; a length of 3 yields 0, 1, 2, 0.
	/// </summary>
	private void mSetPatternAction
	(
		ref clPatternBase.stPattern[] aPatternAction,
		ref stPatternDiff			aPatterns,
		ref stPatternInfo			aPatternInfo
	)
	{
		int pDifficulty		= aPatternInfo.pDifficulty;
		int pPatternEntryIdx	= 0;
		int pPatternSetLength	= 0;

		this.mGetPattern(ref aPatterns, ref aPatternInfo, ref pPatternEntryIdx, ref pPatternSetLength);
		// Stores the cursor position, not the shuffled entry index; mGetPatternIdx returns this
		// value.
		this.pPatternCtrl.pPattern = aPatternInfo.pIndex;

		this.pPattern = aPatternAction[pDifficulty].pPattern[pPatternEntryIdx];
		this.pPatternCtrl.pElement = 0;

		aPatternInfo.pIndex = (aPatternInfo.pIndex + 1) < pPatternSetLength ? aPatternInfo.pIndex + 1 : 0;
	}

	/// <summary>
	/// Advances to the next element of the current pattern; past the last one it re-arms mProcess
	/// after a 1-second delay.
	/// </summary>
	public void mNextEntry()
	{
		this.pPatternCtrl.pElement++;
		if (this.pPatternCtrl.pElement < this.pPattern.pElement.Count)
		{
			this.pElement = this.pPattern.pElement[this.pPatternCtrl.pElement];
		}
		else
		{
			this.pPatternDelay = 1.0f;
			this.pEnabled = true;
		}
	}

	public int mGetPatternIdx()
	{
		return this.pPatternCtrl.pPattern;
	}

	public void mEnabled(bool aEnable)
	{
		this.pEnabled = aEnable;
	}

	//############################################################################################################################
	//	Init Manager
	//############################################################################################################################
	void Awake() 
	{
		// Same start state as mReset, but the definitions must be loaded before mPatternMixer
		// reads their counts.
		this.pAction.pPrevious = clPatternBase.enPatternAction.Null;
		this.pAction.pCurrent = clPatternBase.enPatternAction.Normal;
		this.pDifficulty = clPatternBase.enPatternDifficulty.Easy;

		this.mSetStartingIndexes();

		//Load Defs & Set Def
		this.mLoadPatternDefs();

		//Create Patterns
		this.mPatternMixer();

		this.pDistances.pEnabled = true;
		this.pDistances.pPatternCount = 0;

		this.pPatternDelay = 1.0f;
		this.pEnabled = true;
	}

	/// <summary>
	/// pEnabled turns false once hard is reached; pPatternCount counts pattern starts at the
	/// current difficulty.
	/// </summary>
	public struct stDistances
	{
		public bool pEnabled;
		public int  pPatternCount;
	}

	public struct stIndexes
	{
		public int pPattern;
		public int pElement;
		public int pNormal;
	}

	public struct stPatternAction
	{
		public clPatternBase.enPatternAction pPrevious;
		public clPatternBase.enPatternAction pCurrent;
	}

	/// <summary>
	/// pPattern is the last cursor position used, pElement the element cursor within pPattern, and
	/// pNormal the difficulty and next position.
	/// </summary>
	public struct stPatternCtrl
	{
		public int pPattern;
		public int pElement;
		public stPatternInfo pNormal;
	}

	/// <summary>
	/// Shuffled playback orders; each value indexes pPatternDefs.pNormal[difficulty].pPattern.
	/// </summary>
	public struct stPatternDiff
	{
		public int[] pEasy;
		public int[] pMedium;
		public int[] pHard;
	}

	public struct stPatternInfo
	{
		public int pDifficulty;
		public int pIndex;
	}

	public struct stPatterns
	{
		public stPatternDiff pNormal;
	}

}
