/*
 * Prop base type, adding nothing to clMonoBase.
 */
using UnityEngine;

public class clProp : clMonoBase
{
}
