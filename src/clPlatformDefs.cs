/*
 * Defines the single platform type: its ID, its definition entry and the Resources path prefix for
 * its asset.
 */
using UnityEngine;

public class clPlatformDefs
{
	public const int cTYPE_COUNT    = 1;

	public const int cPLATFORM_A    = 0;

	public static readonly string cASSET_PATH = "Game/Platforms/Platform_";
	public static clGameDefs.stElementDef[] cTYPES_DEF = new clGameDefs.stElementDef[]
	{
		new clGameDefs.stElementDef(cPLATFORM_A, "Platform_A", "A"),
	};
}
