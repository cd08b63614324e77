/*
 * Base for menu screens: the virtual spring and observer methods are empty hooks that screens
 * override, and the shadow helpers create one overlay instance and fade it out.
 */
using UnityEngine;

public class clSubMenu : MonoBehaviour
{
    public string pMenuName;

    public clFadeShadow pShadowInstance;

    public void AttachShadow()
    {
        GameObject lShadow = GameObject.Instantiate(clMenuManager.GetInstance().SubMenuShadowPrefab.gameObject);
        lShadow.transform.position += new Vector3(0, 0, 10); // Fight zFighting
        this.pShadowInstance = lShadow.GetComponent<clFadeShadow>();
    }

    public void RemoveShadow()
    {
        if (this.pShadowInstance != null)
        {
            this.pShadowInstance.RequestfadeOut();
        }
    }

    public virtual void SpringInComponents()
    {
    }

    public virtual void SpringOutComponents()
    {

    }

    public virtual void RegisterObservers()
    {
    }

    public virtual void UnRegisterObservers()
    {
    }
}
