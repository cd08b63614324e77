/*
 * Lists the enemy types: the asset path prefix and one element definition for each type number.
 */
using UnityEngine;

public class clEnemyDefs
{	
	public static readonly string cASSET_PATH = "Game/Enemies/Enemy_";
	
	public const int cTYPE_COUNT = 2;
	
	public const int cENEMY_A = 0;
	public const int cENEMY_B = 1;
	
	/// <summary>
	/// Each entry's first argument matches its array index.
	/// </summary>
	public static clGameDefs.stElementDef[] cTYPES_DEF = new clGameDefs.stElementDef[cTYPE_COUNT]
	{
		new clGameDefs.stElementDef( cENEMY_A, "Enemy_A", "A" ),
		new clGameDefs.stElementDef( cENEMY_B, "Enemy_B", "B" ),
	};
}
