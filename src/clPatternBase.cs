using System;
using System.Collections.Generic;

/*---------------------------------------------------------------------------------------
 *
 * 	Class name:		clPatternBase
 * 
 *	Description:	Pattern definitions shared by clPatternDefs (the data
 *					file) and clPatternManager (the playback)
 *
---------------------------------------------------------------------------------------*/
public class clPatternBase
{
	/// <summary>
	/// Difficulty indexes; they are also the rows of clPatternDefs.pNormal.
	/// </summary>
	public const int cPATTERN_DIFF_EASY		= 0;
	public const int cPATTERN_DIFF_MEDIUM	= 1;
	public const int cPATTERN_DIFF_HARD		= 2;

	public enum enPatternAction
	{
		Null,
		Normal
	}

	public enum enPatternDifficulty
	{
		Easy	= cPATTERN_DIFF_EASY,
		Medium	= cPATTERN_DIFF_MEDIUM,
		Hard	= cPATTERN_DIFF_HARD
	}

	/// <summary>
	/// All the patterns of one difficulty.
	/// </summary>
	[Serializable]
	public struct stPattern
	{
		public int pDifficulty;
		public List<stPatternEntry> pPattern;
	}

	/// <summary>
	/// One pattern: the elements it places, in the order they come.
	/// </summary>
	[Serializable]
	public struct stPatternEntry
	{
		public string pName;
		public List<stElementEntry> pElement;
	}

	[Serializable]
	public struct stPosition
	{
		public float pX;
		public float pY;
		public float pZ;
	}

	[Serializable]
	public struct stSettings
	{
		public float pDistActive;
		public float pTargetPosY;
	}

	/// <summary>
	/// One element of a pattern. pType is a clGameDefs.cGAME_ELEMENT_* number, pBehavior and
	/// pDirection are clMonoBase.enBehavior and enDirection values, pPosition.pZ is the distance
	/// into the pattern.
	/// </summary>
	[Serializable]
	public struct stElementEntry
	{
		public int pType;
		public int pID;
		public float pAngle;
		public int pBehavior;
		public int pDirection;
		public stPosition pPosition;
		public stSettings pSettings;
	}
}
