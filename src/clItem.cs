/*
 * Groups the item classes under one type and adds no members of its own.
 */
using UnityEngine;

public class clItem : clMonoBase
{
	
}
