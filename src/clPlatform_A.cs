/*
 * Concrete platform type, with nothing added to clPlatform.
 */
using UnityEngine;

public class clPlatform_A : clPlatform
{
}
