/*
 * Platform base type, adding nothing to clMonoBase.
 */
using UnityEngine;

public class clPlatform : clMonoBase
{
}
