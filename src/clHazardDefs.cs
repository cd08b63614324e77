/*
 * Holds the lookup data for the 13 hazard types: an asset path prefix, one index constant per type
 * and a table of element definitions.
 */
using UnityEngine;

public class clHazardDefs
{
	public static readonly string cASSET_PATH = "Game/Hazards/Hazard_";
	
	/// <summary>
	/// This count must equal the number of entries in cTYPES_DEF, because C# rejects a sized array
	/// initializer whose element count differs.
	/// </summary>
	public const int cTYPE_COUNT = 13;
	
	public const int cHAZARD_A = 0;
	public const int cHAZARD_B = 1;
	public const int cHAZARD_C = 2;
	public const int cHAZARD_D = 3;
	public const int cHAZARD_E = 4;
	public const int cHAZARD_F = 5;
	public const int cHAZARD_G = 6;
	public const int cHAZARD_H = 7;
	public const int cHAZARD_I = 8;
	public const int cHAZARD_J = 9;
	public const int cHAZARD_K = 10;
	public const int cHAZARD_L = 11;
	public const int cHAZARD_M = 12;
	
	/// <summary>
	/// Each entry sits at the position given by its own constant, so cTYPES_DEF[cHAZARD_M] is slot
	/// 12 and describes the thirteenth and last hazard.
	/// </summary>
	public static clGameDefs.stElementDef[] cTYPES_DEF = new clGameDefs.stElementDef[cTYPE_COUNT]
	{
		new clGameDefs.stElementDef( cHAZARD_A, "Hazard_A", "A" ),
		new clGameDefs.stElementDef( cHAZARD_B, "Hazard_B", "B" ),
		new clGameDefs.stElementDef( cHAZARD_C, "Hazard_C", "C" ),
		new clGameDefs.stElementDef( cHAZARD_D, "Hazard_D", "D" ),
		new clGameDefs.stElementDef( cHAZARD_E, "Hazard_E", "E" ),
		new clGameDefs.stElementDef( cHAZARD_F, "Hazard_F", "F" ),
		new clGameDefs.stElementDef( cHAZARD_G, "Hazard_G", "G" ),
		new clGameDefs.stElementDef( cHAZARD_H, "Hazard_H", "H" ),
		new clGameDefs.stElementDef( cHAZARD_I, "Hazard_I", "I" ),
		new clGameDefs.stElementDef( cHAZARD_J, "Hazard_J", "J" ),
		new clGameDefs.stElementDef( cHAZARD_K, "Hazard_K", "K" ),
		new clGameDefs.stElementDef( cHAZARD_L, "Hazard_L", "L" ),
		new clGameDefs.stElementDef( cHAZARD_M, "Hazard_M", "M" ),
	};
}
