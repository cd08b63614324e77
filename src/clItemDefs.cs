/*
 * Holds the lookup data for the three item types: an asset path prefix, index constants 0 to 2,
 * and a definitions table whose slots match those constants.
 */
using UnityEngine;

public class clItemDefs
{	
	public static readonly string cASSET_PATH = "Game/Items/Item_";
	
	public const int cTYPE_COUNT = 3;
	
	public const int cITEM_A = 0;
	public const int cITEM_B = 1;
	public const int cITEM_C = 2;
	
	public static clGameDefs.stElementDef[] cTYPES_DEF = new clGameDefs.stElementDef[cTYPE_COUNT]
	{
		new clGameDefs.stElementDef( cITEM_A, "Item_A", "A" ),
		new clGameDefs.stElementDef( cITEM_B, "Item_B", "B" ),
		new clGameDefs.stElementDef( cITEM_C, "Item_C", "C" ),
	};
}
