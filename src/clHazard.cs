/*
 * Groups the hazard classes under one type and adds no members of its own.
 */
using UnityEngine;

public class clHazard : clMonoBase
{
}
