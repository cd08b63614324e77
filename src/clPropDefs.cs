/*
 * Defines the single prop type; clAssetManager joins cASSET_PATH with each entry's asset path to
 * load it.
 */
using UnityEngine;

public class clPropDefs
{
	public const int cTYPE_COUNT  = 1;

	public const int cPROP_A  = 0;

	public static readonly string cASSET_PATH = "Game/Props/Prop_";
	public static clGameDefs.stElementDef[] cTYPES_DEF = new clGameDefs.stElementDef[]
	{
		new clGameDefs.stElementDef(cPROP_A, "Prop_A", "A"),
	};
}
