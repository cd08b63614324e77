using UnityEngine;

/*---------------------------------------------------------------------------------------
 * 
 * 	Class name:		clMenuManager
 * 
 *	Description:	The scene's MenuManager: shows one menu screen at a time, by its index
 *					in pSubMenuPrefabs, springing the old one out and the new one in
 * 
---------------------------------------------------------------------------------------*/
public class clMenuManager : MonoBehaviour
{
    private static clMenuManager pInstance;

    /// <summary>
    /// The screens by index: 0 main, 1 settings, 2 game over, 3 tutorial, 5 shop.
    /// </summary>
    public GameObject[] pSubMenuPrefabs;
    public clFadeShadow SubMenuShadowPrefab;
    public clPopupManager pPopupManager;

    /// <summary>
    /// The screen showing or requested, -1 when none.
    /// </summary>
    public int activeSubMenuIndex = -1;

    private clSubMenu pCurrent;
    private clSubMenu pOutgoing;
    private int pRequested = -1;

    //---
    public static clMenuManager GetInstance()
    {
        return pInstance;
    }

    //---
    public void Initialize()
    {
        RequestMenuIndex(0);
    }

    //---
    public void RequestMenuIndex(int aIndex)
    {
        mTakeOutCurrent();
        activeSubMenuIndex = aIndex;
        pRequested = aIndex;
        if (pOutgoing == null)
        {
            mShowRequested();
        }
    }

    //---
    public void RequestClearMenu()
    {
        mTakeOutCurrent();
        activeSubMenuIndex = -1;
        pRequested = -1;
    }

    //---
    public bool IsMenuIdle()
    {
        return (pOutgoing == null && pRequested < 0 && mIsScreenIdle(pCurrent));
    }

    //---
    private bool mIsScreenIdle(clSubMenu aScreen)
    {
        if (aScreen != null)
        {
            clMenuPositionComponent[] lPivots = aScreen.GetComponentsInChildren<clMenuPositionComponent>();
            for (int i = 0; i < lPivots.Length; i++)
            {
                if (!lPivots[i].IsIdle())
                {
                    return false;
                }
            }
        }
        return true;
    }

    //---
    private void mTakeOutCurrent()
    {
        if (pCurrent != null)
        {
            pCurrent.SpringOutComponents();
            pCurrent.UnRegisterObservers();
            pCurrent.RemoveShadow();
            pOutgoing = pCurrent;
            pCurrent = null;
        }
    }

    //---
    private void mShowRequested()
    {
        GameObject lObject = GameObject.Instantiate(pSubMenuPrefabs[pRequested]);
        pRequested = -1;

        pCurrent = lObject.GetComponent<clSubMenu>();
        pCurrent.RegisterObservers();
        pCurrent.AttachShadow();
        pCurrent.SpringInComponents();
    }

    //---
    private void Awake()
    {
        pInstance = this;
        pPopupManager = GetComponent<clPopupManager>();
    }

    //---
    private void Update()
    {
        // The old screen is destroyed once its pivots are back, then the requested one comes in.
        if (pOutgoing != null && mIsScreenIdle(pOutgoing))
        {
            GameObject.Destroy(pOutgoing.gameObject);
            pOutgoing = null;
        }
        if (pOutgoing == null && pRequested >= 0)
        {
            mShowRequested();
        }
    }
}
