using UnityEngine;

/*---------------------------------------------------------------------------------------
 * 
 * 	Class name:		clPopupEarnedStars
 * 
 *	Description:	On the earned-stars popup: shows rewardAmount, set before the popup
 *					is requested
 * 
---------------------------------------------------------------------------------------*/
public class clPopupEarnedStars : MonoBehaviour
{
    public static int rewardAmount;

    public TextMesh pAmount;

    //---
    private void Awake()
    {
        pAmount.text = rewardAmount.ToString();
    }
}
