/*
 * Holds the player's profile in memory (previous, current and best score; the shop's star balance,
 * owned products and product in use; the no-ads flag; a rate value; the tutorial flag) and stores
 * it as one binary file under the application save path. Awake registers the component in
 * clGameRefs and fills a new profile, so the getters work before any load. mLoadData resets to a
 * new profile and then reads the file over it, and mSaveData writes the same fields in the same
 * order. The file changes only when mSaveData is called.
 */
using System.IO;
using UnityEngine;

/*---------------------------------------------------------------------------------------
 *
 * 	Class name:		clProfileManager
 * 
 *	Description:	The player's saved profile: scores, shop, settings
 *
---------------------------------------------------------------------------------------*/
public class clProfileManager : MonoBehaviour
{
	/// <summary>
	/// Stars needed to unlock a random product.
	/// </summary>
	public const int cBALL_25_COST = 100;

	private const string cPROFILE_FILE_NAME = "Profile.sav";

	private struct stScore
	{
		public int pPrevious;
		public int pCurrent;
		public int pBest;
		public bool pNewBest;
	}

	private stScore						pScore;
	private clProfileManagerDefs.stShop	pShop;
	private bool						pNoAds;
	private int							pRate;
	private bool						pTutorial;

	//############################################################################################################################
	//	Data
	//############################################################################################################################
	private string mGetFilePath()
	{
		// The file name is joined to the save path by plain concatenation, with no separator added
		// here.
		return clAuxFunctions.mGetApplicationSavePath() + cPROFILE_FILE_NAME;
	}

	/// <summary>
	/// A new profile: no scores, no stars, the first product owned and in use, the tutorial on.
	/// </summary>
	private void mNewData()
	{
		pScore = new stScore();
		pShop = new clProfileManagerDefs.stShop();
		// The ownership array always gets clGameDefs.cNUMBER_PRODUCTS entries, whatever a saved
		// file holds later.
		pShop.pProduct = new bool[clGameDefs.cNUMBER_PRODUCTS];
		pShop.pProduct[0] = true;
		pShop.pIndex = 0;
		pNoAds = false;
		pRate = 0;
		pTutorial = true;
	}

	/// <summary>
	/// Reads the profile file; when there is none, the profile starts new.
	/// </summary>
	public void mLoadData()
	{
		// Resetting first gives the product array its full length before the read loop. Products
		// the file does not list stay as a new profile has them. If the file is too short, a read
		// throws EndOfStreamException and the fields read so far stay set.
		mNewData();
		string lPath = mGetFilePath();
		if (File.Exists(lPath))
		{
			using (BinaryReader lReader = new BinaryReader(File.OpenRead(lPath)))
			{
				pScore.pPrevious = lReader.ReadInt32();
				pScore.pCurrent = lReader.ReadInt32();
				pScore.pBest = lReader.ReadInt32();
				pScore.pNewBest = lReader.ReadBoolean();
				pShop.pTokens = lReader.ReadInt32();
				pShop.pIndex = lReader.ReadInt32();
				// The saved count may differ from the array length. For example, 5 stored entries
				// with an array of 3: all 5 are read, so the reads after them stay aligned, and
				// only the first 3 are kept.
				int lCount = lReader.ReadInt32();
				for (int i = 0; i < lCount; i++)
				{
					bool lProduct = lReader.ReadBoolean();
					if (i < pShop.pProduct.Length)
					{
						pShop.pProduct[i] = lProduct;
					}
				}
				pNoAds = lReader.ReadBoolean();
				pRate = lReader.ReadInt32();
				pTutorial = lReader.ReadBoolean();
			}
		}
	}

	public void mSaveData()
	{
		// File.Create overwrites any existing file. The field order here must match mLoadData
		// exactly.
		using (BinaryWriter lWriter = new BinaryWriter(File.Create(mGetFilePath())))
		{
			lWriter.Write(pScore.pPrevious);
			lWriter.Write(pScore.pCurrent);
			lWriter.Write(pScore.pBest);
			lWriter.Write(pScore.pNewBest);
			lWriter.Write(pShop.pTokens);
			lWriter.Write(pShop.pIndex);
			// The count is written ahead of the entries so that mLoadData can read a file saved
			// with a different number of products.
			lWriter.Write(pShop.pProduct.Length);
			for (int i = 0; i < pShop.pProduct.Length; i++)
			{
				lWriter.Write(pShop.pProduct[i]);
			}
			lWriter.Write(pNoAds);
			lWriter.Write(pRate);
			lWriter.Write(pTutorial);
		}
	}

	//############################################################################################################################
	//	Score
	//############################################################################################################################
	/// <summary>
	/// Keeps the best before this run as previous; a score above it becomes the new best.
	/// </summary>
	public void mSetScore(int aScore)
	{
		// Example: best 50 and a score of 70 gives previous 50, best 70 and a new best. A score of
		// 50 is no new best, because the test is strictly greater.
		pScore.pPrevious = pScore.pBest;
		pScore.pCurrent = aScore;
		pScore.pNewBest = aScore > pScore.pBest;
		if (pScore.pNewBest)
		{
			pScore.pBest = aScore;
		}
	}

	public void mGetScore(out int aPrevious, out int aCurrent, out int aBest, out bool aNewBest)
	{
		aPrevious = pScore.pPrevious;
		aCurrent = pScore.pCurrent;
		aBest = pScore.pBest;
		aNewBest = pScore.pNewBest;
	}

	public int mGetScoreBest()
	{
		return pScore.pBest;
	}

	//############################################################################################################################
	//	Shop
	//############################################################################################################################
	public int mGetShopTokens()
	{
		return pShop.pTokens;
	}

	public void mAddShopTokens(int aTokens)
	{
		pShop.pTokens += aTokens;
	}

	public clProfileManagerDefs.stShop mGetShopData()
	{
		clProfileManagerDefs.stShop lShop = pShop;
		// The array is cloned, so changes the caller makes to the returned struct leave the stored
		// ownership untouched.
		lShop.pProduct = (bool[])pShop.pProduct.Clone();
		return lShop;
	}

	public void mSetShopData(clProfileManagerDefs.stShop aShop)
	{
		// The struct copy keeps the caller's array itself, so later edits to that array change the
		// profile too.
		pShop = aShop;
	}

	public int mGetShopIndex()
	{
		return pShop.pIndex;
	}

	/// <summary>
	/// True while at least one product is not owned yet.
	/// </summary>
	public bool mGetProductsAvailableForPurchase()
	{
		for (int i = 0; i < pShop.pProduct.Length; i++)
		{
			if (!pShop.pProduct[i])
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// A random product not owned yet, or -1 when every product is owned.
	/// </summary>
	public int mGetRandomProductForPurchase()
	{
		int lCount = 0;
		for (int i = 0; i < pShop.pProduct.Length; i++)
		{
			if (!pShop.pProduct[i])
			{
				lCount++;
			}
		}
		if (lCount == 0)
		{
			return -1;
		}
		// Random.Range with ints excludes the upper bound, so lPick is from 0 to lCount - 1.
		// Example: ownership [T, F, T, F] gives lCount 2. With lPick 1, index 1 is skipped and
		// index 3 is returned.
		int lPick = Random.Range(0, lCount);
		for (int i = 0; i < pShop.pProduct.Length; i++)
		{
			if (!pShop.pProduct[i])
			{
				if (lPick == 0)
				{
					return i;
				}
				lPick--;
			}
		}
		return -1;
	}

	//############################################################################################################################
	//	Settings
	//############################################################################################################################
	public bool mGetNoAds()
	{
		return pNoAds;
	}

	public void mSetNoAds()
	{
		pNoAds = true;
	}

	public void mSetRate(int aRate)
	{
		pRate = aRate;
	}

	/// <summary>
	/// Asking to rate stays on until the player has rated.
	/// </summary>
	public bool mGetRateEnabled()
	{
		// Any value other than 0 turns the rate prompt off.
		return pRate == 0;
	}

	public bool mGetTutorial()
	{
		return pTutorial;
	}

	public void mSetTutorial(bool aTutorial)
	{
		pTutorial = aTutorial;
	}

	//############################################################################################################################
	//	Init
	//############################################################################################################################
	private void Awake()
	{
		// Registered before the profile is filled, so other components can find it from their own
		// Awake.
		clGameRefs.pProfileManager = this;
		mNewData();
	}
}
