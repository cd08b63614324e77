using UnityEngine;

/// <summary>
/// News manager created by the loader; nothing is called on it.
/// </summary>
public class clNewsManager : MonoBehaviour
{
}
