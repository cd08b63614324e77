/*
 * Holds playback patterns grouped by difficulty in a form BinaryFormatter can write and read. A
 * pattern is built by calling mAddPattern, which starts an empty entry, and then mAddElement
 * calls, which append elements to that last entry. clPatternManager loads the saved bytes through
 * Resources from cPATH_FILE_LOAD.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;


using UnityEngine;

[System.Serializable]public class clPatternDefs
{
	public static readonly string cPATH_FILE_SAVE = "/Resources/Data/PatternDefs.bytes";
	public static readonly string cPATH_FILE_LOAD = "Data/PatternDefs";

	public clPatternBase.stPattern[] pNormal;
	
	//############################################################################################################################
	//	List Manager
	//############################################################################################################################
	public clPatternDefs()
	{
		// Three slots, indexed by difficulty 0 to 2, each starting with an empty entry list.
		this.pNormal = new clPatternBase.stPattern[3];
		for (int a = 0; a < 3; a++)
		{
			this.pNormal[a] = new clPatternBase.stPattern();
			this.pNormal[a].pDifficulty = a;
			this.pNormal[a].pPattern = new List<clPatternBase.stPatternEntry>();
		}
	}

	/// <summary>
	/// Appends an empty, unnamed entry; later elements go to it until another entry is added.
	/// </summary>
	private void mAddPatternEntry(ref clPatternBase.stPattern aPattern, int aDifficulty)
	{
		clPatternBase.stPatternEntry pPatternEntry = new clPatternBase.stPatternEntry();
		pPatternEntry.pName = string.Empty;
		pPatternEntry.pElement = new List<clPatternBase.stElementEntry>();
		aPattern.pDifficulty = aDifficulty;

		aPattern.pPattern.Add(pPatternEntry);
	}

	/// <summary>
	/// Appends to the last entry, so mAddPattern must have run first for this difficulty or the
	/// index becomes -1.
	/// </summary>
	public void mAddElementEntry(ref clPatternBase.stPattern aPattern, int aDifficulty, clPatternBase.stElementEntry aElementEntry)
	{
		int pIdx = aPattern.pPattern.Count - 1;
		aPattern.pPattern[pIdx].pElement.Add(aElementEntry);
	}

	/// <summary>
	/// Only the normal pattern type is handled; other values do nothing.
	/// </summary>
	public void mAddElement(int aPType, int aDifficulty, clPatternBase.stElementEntry aElementEntry)
	{
		switch (aPType)
		{
			 case clGameDefs.cTYPE_PATTERN_NORMAL:
			 	this.mAddElementEntry(ref this.pNormal[aDifficulty], aDifficulty, aElementEntry);
			 	break;
		}
	}

	public void mAddPattern(int aType, int aDifficulty)
	{
		switch (aType)
		{
			case clGameDefs.cTYPE_PATTERN_NORMAL:
			 	this.mAddPatternEntry(ref this.pNormal[aDifficulty], aDifficulty);
			 	break;
		}
	}

}
