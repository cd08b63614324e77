using System.Collections.Generic;
using UnityEngine;

/*---------------------------------------------------------------------------------------
 * 
 * 	Class name:		clPopupManager
 * 
 *	Description:	Shows popups over the menus by type number (the index in
 *					pPopupPrefabs: 0 message with OK, 5 waiting, 6 unlock, 7 earned stars)
 *					and dismisses them by id
 * 
---------------------------------------------------------------------------------------*/
public class clPopupManager : MonoBehaviour
{
    public enum enID
    {
        PopWaiting = 5
    }

    public GameObject[] pPopupPrefabs;

    private List<clPopup> pPopups = new List<clPopup>();
    private int pLastID;

    //---
    private int mShowPopup(int aType, string aTitle, string aMsg, string aButton, string aNotification)
    {
        GameObject lObject = GameObject.Instantiate(pPopupPrefabs[aType]);
        clPopup lPopup = lObject.GetComponent<clPopup>();

        if (lPopup.pTitle != null)
        {
            lPopup.pTitle.text = aTitle;
        }
        if (lPopup.pMessage != null)
        {
            lPopup.pMessage.text = aMsg;
        }
        if (lPopup.pButton != null)
        {
            lPopup.pButton.text = aButton;
        }
        pLastID++;
        lPopup.pID = pLastID;
        lPopup.pNotification = aNotification;
        pPopups.Add(lPopup);

        return pLastID;
    }

    //---
    /// <summary>
    /// The popup's OK dismisses it and posts aNotification, when not empty.
    /// </summary>
    public int RequestPopupOK(int aType, string aTitle, string aMsg, string aButton, string aNotification, bool aShadow)
    {
        return mShowPopup(aType, aTitle, aMsg, aButton, aNotification);
    }

    //---
    /// <summary>
    /// A popup without buttons; it stays until RequestDismissPopUp with the id returned (above 0).
    /// </summary>
    public int RequestPopupNoButtons(int aType, string aTitle, string aMsg, string aButton, bool aShadow, float aTime)
    {
        return mShowPopup(aType, aTitle, aMsg, aButton, string.Empty);
    }

    //---
    public void RequestDismissPopUp(int aID)
    {
        for (int i = 0; i < pPopups.Count; i++)
        {
            if (pPopups[i].pID == aID)
            {
                GameObject.Destroy(pPopups[i].gameObject);
                pPopups.RemoveAt(i);
                return;
            }
        }
    }

    //---
    /// <summary>
    /// Posted by the OK button of a popup: the topmost popup with a button is dismissed.
    /// </summary>
    public void NTF_POPUP_OK()
    {
        for (int i = pPopups.Count - 1; i >= 0; i--)
        {
            if (pPopups[i].pButton != null)
            {
                string lNotification = pPopups[i].pNotification;
                RequestDismissPopUp(pPopups[i].pID);
                if (!string.IsNullOrEmpty(lNotification))
                {
                    clNotificationCenter.PostNotification(this, lNotification);
                }
                return;
            }
        }
    }

    //---
    private void Awake()
    {
        clNotificationCenter.AddObserver(this, "NTF_POPUP_OK");
    }
}
