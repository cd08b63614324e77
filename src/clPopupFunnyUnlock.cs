using UnityEngine;

/*---------------------------------------------------------------------------------------
 * 
 * 	Class name:		clPopupFunnyUnlock
 * 
 *	Description:	On the unlock popup: shows BallToBeUnlockedIndex, the product just
 *					unlocked, set before the popup is requested
 * 
---------------------------------------------------------------------------------------*/
public class clPopupFunnyUnlock : MonoBehaviour
{
    public static int BallToBeUnlockedIndex;

    public TextMesh pIndex;

    //---
    private void Awake()
    {
        pIndex.text = BallToBeUnlockedIndex.ToString();
    }
}
