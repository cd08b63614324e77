/*
 * Turns mouse or single-touch input on this object's 2D collider into button presses with scale
 * feedback. mInput reads the device input and asks mPointInArea whether the pointer hits this
 * object's collider. It then passes a requested state to mSetInputControl, which makes every
 * change to pState after Start, updates the scale through mApplyStateScale and fires the
 * callbacks. The button has no Update of its own, so it reacts only when an owner calls mInput,
 * and it ignores input until Start sets pEnabled. A press counts only when the release lands on
 * the button too; releasing or sliding elsewhere resets it to Null with no event.
 */
using System;
using UnityEngine;

/*--------------------------------------------------------------------------*/
public class clButton : MonoBehaviour
{
    public enum enControlState
    {
        Null = 0,
        Down,
        Up,
    }

    public enum enControlType
    {
        Null = 0,
        Mouse,
        Touch,
    }

    /// <summary>
    /// pType is fixed in Start from the device type; after Start, only mSetInputControl changes
    /// pState.
    /// </summary>
    public struct stControl
    {
        public enControlType pType;
        public enControlState pState;
    }

    protected bool pEnabled;
    private Transform pTransform;
    private stControl pControl;
    private Camera pCamera;

    public Action mOnEventDown;
    public Action mOnEventUp;
    /// <summary>
    /// Called after mOnEventDown or mOnEventUp with the new state; a reset to Null never calls it.
    /// </summary>
    public Action<enControlState> mOnEvent;

    private readonly Vector3 cBUTTON_NORMAL_STATE_SCALE = new Vector3(1.0f, 1.0f, 1.0f);
    /// <summary>
    /// The pressed look is 10% larger in x and y, with z left at 1.
    /// </summary>
    private readonly Vector3 cBUTTON_PRESS_STATE_SCALE = new Vector3(1.1f, 1.1f, 1.0f);

    //---
    private bool mPointInArea(Vector3 aPoint)
    {
        // The screen position becomes a world position through the menu camera; only x and y
        // matter because the hit test uses 2D physics.
        Vector3 lWorldPoint = pCamera.ScreenToWorldPoint(aPoint);
        Vector2 lWorldPoint2D = new Vector2(lWorldPoint.x, lWorldPoint.y);

        // Determine whether a point in 2d space lies inside on a particular collider.
        // Returns true if the point lies on the collider attached to this object.
        return (GetComponent<Collider2D>() == Physics2D.OverlapPoint(lWorldPoint2D));
    }

    //---
    private void mApplyStateScale()
    {
        // Any state other than Down, Up included, restores the normal scale, so the grow effect
        // lasts only while the button is held.
        switch (pControl.pState)
        {
            case enControlState.Down:
                pTransform.localScale = cBUTTON_PRESS_STATE_SCALE;
                break;
            default:
                pTransform.localScale = cBUTTON_NORMAL_STATE_SCALE;
                break;
        }
    }

    //---
    private void mSetInputControl(enControlState aState)
    {
        switch (aState)
        {
            case enControlState.Down:
                // A Down request while already Down is ignored, so mOnEventDown fires once per
                // press.
                if (pControl.pState != enControlState.Down)
                {
                    pControl.pState = enControlState.Down;
                    mApplyStateScale();
                    if (mOnEventDown != null)
                    {
                        mOnEventDown();
                    }
                    if (mOnEvent != null)
                    {
                        mOnEvent(pControl.pState);
                    }
                }
                break;
            case enControlState.Up:
                // Up counts only after a Down; an Up request from Null or Up changes nothing and
                // fires nothing.
                if (pControl.pState == enControlState.Down)
                {
                    pControl.pState = enControlState.Up;
                    mApplyStateScale();
                    if (mOnEventUp != null)
                    {
                        mOnEventUp();
                    }
                    if (mOnEvent != null)
                    {
                        mOnEvent(pControl.pState);
                    }
                }
                break;
            // This is the reset path: the scale returns to normal and no callback fires, which is
            // how a cancelled press ends.
            case enControlState.Null:
                pControl.pState = enControlState.Null;
                mApplyStateScale();
                break;
        }
    }

    //---
    public void mEnabled(bool aEnabled)
    {
        pEnabled = aEnabled;
    }

    //---
    public void mInput()
    {
        // When the button is disabled or clGameData.pGame.pRunning is false, it keeps its current
        // state, scale included, until input is read again.
        if (!pEnabled || !clGameData.pGame.pRunning)
        {
            return;
        }

        switch (pControl.pType)
        {
            case enControlType.Mouse:
                // A click anywhere off the button clears any leftover state.
                if (Input.GetMouseButtonDown(0))
                {
                    // If the finger is in the area of the *this* button.
                    if (mPointInArea(Input.mousePosition))
                    {
                        mSetInputControl(enControlState.Down);
                    }
                    else
                    {
                        mSetInputControl(enControlState.Null);
                    }
                }
                // Example: left button down on the button gives Down (scaled, mOnEventDown);
                // release on it gives Up (mOnEventUp); release elsewhere gives Null with no event.
                if (Input.GetMouseButtonUp(0))
                {
                    if (mPointInArea(Input.mousePosition))
                    {
                        if (pControl.pState == enControlState.Down)
                        {
                            mSetInputControl(enControlState.Up);
                        }
                        else
                        {
                            mSetInputControl(enControlState.Null);
                        }
                    }
                    else
                    {
                        mSetInputControl(enControlState.Null);
                    }
                }
                break;
            case enControlType.Touch:
                if (Input.touchCount > 0)
                {
                    // Only the first touch is tracked; other fingers are ignored.
                    Touch lTouch = Input.GetTouch(0);
                    if (lTouch.phase == TouchPhase.Began)
                    {
                        if (pControl.pState != enControlState.Down && mPointInArea(lTouch.position))
                        {
                            mSetInputControl(enControlState.Down);
                        }
                    }
                    if (lTouch.phase == TouchPhase.Moved)
                    {
                        // Dragging off the button cancels the press, and dragging back does not
                        // restore it, because only Began can set Down.
                        if(pControl.pState != enControlState.Null && !mPointInArea(lTouch.position))
                        {
                            mSetInputControl(enControlState.Null);
                        }
                    }
                    // A touch cancelled by the system always resets the button without an event.
                    if (lTouch.phase == TouchPhase.Canceled)
                    {
                        mSetInputControl(enControlState.Null);
                    }
                    if (lTouch.phase == TouchPhase.Ended)
                    {
                        if (mPointInArea(lTouch.position))
                        {
                            if (pControl.pState == enControlState.Down)
                            {
                                mSetInputControl(enControlState.Up);
                            }
                            else
                            {
                                mSetInputControl(enControlState.Null);
                            }
                        }
                        else
                        {
                            mSetInputControl(enControlState.Null);
                        }
                    }
                }
                break;
        }
    }

    //---
    private void Awake()
    {
        pTransform = transform;
        // This needs clGameRefs.pMenuCamera set before this Awake runs, or the camera lookup
        // fails.
        pCamera = clGameRefs.pMenuCamera.pScript.pCamera;
    }

    //---
    private void Start()
    {
        // Desktop devices use the left mouse button; every other device type uses touch.
        pControl.pType = (SystemInfo.deviceType == DeviceType.Desktop) ? enControlType.Mouse : enControlType.Touch;
        pControl.pState = enControlState.Null;
        // pEnabled stays false until here, so mInput ignores input between Awake and Start.
        pEnabled = true;
    }
}
