using UnityEngine;

/*---------------------------------------------------------------------------------------
 * 
 * 	Class name:		clPopup
 * 
 *	Description:	On a popup prefab: the texts clPopupManager fills; pButton is the OK
 *					button's label (none on a popup without buttons)
 * 
---------------------------------------------------------------------------------------*/
public class clPopup : MonoBehaviour
{
    public TextMesh pTitle;
    public TextMesh pMessage;
    public TextMesh pButton;

    [HideInInspector] public int pID;
    [HideInInspector] public string pNotification;
}
