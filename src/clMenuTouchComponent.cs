using UnityEngine;

/*---------------------------------------------------------------------------------------
 * 
 * 	Class name:		clMenuTouchComponent
 * 
 *	Description:	Menu button: a tap (press and release inside its 2D collider, seen
 *					through the menu camera) posts pNotification
 * 
---------------------------------------------------------------------------------------*/
public class clMenuTouchComponent : MonoBehaviour
{
    public string pNotification;

    private bool pInputEnabled = true;
    private bool pPressed;

    //---
    public void SetInputEnabled(bool aEnabled)
    {
        pInputEnabled = aEnabled;
    }

    //---
    private bool mPointInArea(Vector3 aPoint)
    {
        // Where colliders overlap, OverlapPoint returns the front one, so a popup's blocker
        // keeps the buttons behind it from being hit.
        Vector3 lPoint = clGameRefs.pMenuCamera.pScript.pCamera.ScreenToWorldPoint(aPoint);
        return (GetComponent<Collider2D>() == Physics2D.OverlapPoint(new Vector2(lPoint.x, lPoint.y)));
    }

    //---
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            pPressed = pInputEnabled && mPointInArea(Input.mousePosition);
        }
        if (Input.GetMouseButtonUp(0))
        {
            if (pPressed && pInputEnabled && mPointInArea(Input.mousePosition))
            {
                clNotificationCenter.PostNotification(this, pNotification);
            }
            pPressed = false;
        }
    }
}
