/*
 * Polls mouse, touch or keyboard input against screen regions for two logical controls, RegionDown
 * and RegionUp, as a plain class with no per-frame hooks of its own. Callers ask through three
 * methods. mIsControlDown reports a press that just started, mIsControlPress reports a held press
 * and gives its position, and mIsControlUp reports a release. Each method branches on pType and
 * then on the requested control, testing positions against pRegion with
 * clGeoFunctions.mPointInRect. Every query returns false until mEnabled(true) is called, because
 * the constructor leaves pEnabled false. All three read Unity's Input state directly, so the
 * caller must poll them from frame code.
 */
using UnityEngine;

/*--------------------------------------------------------------------------*/
public class clControlBox
{
    /// <summary>
    /// These values are also indexes into cCONTROL_KEYCODE, so the order here must match that
    /// array.
    /// </summary>
    public enum enControlButton
    {
        Null = 0,
        RegionDown,
        RegionUp,
    }

    public enum enControlState
    {
        Null = 0,
        Down,
        Press,
        Up,
    }

    public enum enControlType
    {
        Null = 0,
        Keyboard,
        Mouse,
        Touch,
    }

    /// <summary>
    /// Screen-space pixel rectangles, measured from the bottom-left corner like Input.mousePosition
    /// and Touch.position.
    /// </summary>
    public struct stControlRegion
    {
        public Rect pDown;
        public Rect pUp;
    }

    /// <summary>
    /// Chosen once when the object is built: desktops use the mouse, all other devices use touch.
    /// </summary>
    private enControlType pType = (SystemInfo.deviceType == DeviceType.Desktop) ? enControlType.Mouse : enControlType.Touch;
    public bool pEnabled;

    /// <summary>
    /// Indexed by (int)enControlButton: Null maps to None, RegionDown to LeftArrow and RegionUp to
    /// RightArrow.
    /// </summary>
    private readonly KeyCode[] cCONTROL_KEYCODE = new KeyCode[]
    {
        KeyCode.None,
        KeyCode.LeftArrow,
        KeyCode.RightArrow,
    };

    private stControlRegion pRegion = new stControlRegion();

    //---
    public clControlBox()
    {
        // Covers the full width and the screen from the bottom up to Screen.height / 1.2; e.g. on
        // 1920×1080 this is Rect(0, 0, 1920, 900), leaving the top 180 pixels outside.
        pRegion.pDown = new Rect(0, 0, Screen.width, Screen.height / 1.2f);
        pEnabled = false;
    }

    //---
    public void mEnabled(bool aEnable)
    {
        pEnabled = aEnable;
    }

    //---
    public bool mIsControlDown(enControlButton aID)
    {
        bool lIsDown = false;

        if (pEnabled)
        {
            switch (pType)
            {
                case enControlType.Touch:
                    // Every touch is checked, and the first one that began inside the region
                    // returns true, so any finger can trigger the control.
                    for (int i = 0, lTouchCount = Input.touchCount; i < lTouchCount; i++)
                    {
                        Touch lTouch = Input.GetTouch(i);

                        if (lTouch.phase == TouchPhase.Began)
                        {
                            switch (aID)
                            {
                                case enControlButton.RegionDown:
                                    // mPointInRect excludes edges, so a touch exactly at x = 0 or
                                    // y = 0 does not count.
                                    if (clGeoFunctions.mPointInRect(lTouch.position, pRegion.pDown))
                                    {
                                        return true;
                                    }
                                    break;
                                case enControlButton.RegionUp:
                                    if (clGeoFunctions.mPointInRect(lTouch.position, pRegion.pUp))
                                    {
                                        return true;
                                    }
                                    break;

                            }
                        }
                    }
                    break;
                case enControlType.Mouse:
                    // GetMouseButtonDown is true only on the frame the left button goes down,
                    // which matches TouchPhase.Began for touch.
                    if (Input.GetMouseButtonDown(0))
                    {
                        switch (aID)
                        {
                            case enControlButton.RegionDown:
                                lIsDown = clGeoFunctions.mPointInRect(Input.mousePosition, pRegion.pDown);
                                break;
                            case enControlButton.RegionUp:
                                lIsDown = clGeoFunctions.mPointInRect(Input.mousePosition, pRegion.pUp);
                                break;
                        }
                    }
                    break;
                case enControlType.Keyboard:
                    // The keyboard path reads the mapped key instead of testing a region.
                    lIsDown = Input.GetKeyDown(cCONTROL_KEYCODE[(int)aID]);
                    break;
            }
        }

        return lIsDown;
    }

    //---
    public bool mIsControlPress(enControlButton aID, ref Vector3 aTouchPos)
    {
        bool lIsPressed = false;

        if (pEnabled)
        {
            switch (pType)
            {
                case enControlType.Touch:
                    // Unlike the Down and Up queries, this loop checks no touch phase, so a touch
                    // in any phase inside the region counts as held.
                    for (int i = 0, lTouchCount = Input.touchCount; i < lTouchCount; i++)
                    {
                        Touch lTouch = Input.GetTouch(i);

                        switch (aID)
                        {
                            case enControlButton.RegionDown:
                                if (clGeoFunctions.mPointInRect(lTouch.position, pRegion.pDown))
                                {
                                    // aTouchPos is written only on a hit; when the method returns
                                    // false, the caller's value is left unchanged.
                                    aTouchPos = lTouch.position;
                                    return true;
                                }
                                break;
                            case enControlButton.RegionUp:
                                if (clGeoFunctions.mPointInRect(lTouch.position, pRegion.pUp))
                                {
                                    aTouchPos = lTouch.position;
                                    return true;
                                }
                                break;

                        }
                    }
                    break;
                case enControlType.Mouse:
                    // GetMouseButton stays true on every frame the left button is held.
                    if (Input.GetMouseButton(0))
                    {
                        switch (aID)
                        {
                            case enControlButton.RegionDown:
                                if (clGeoFunctions.mPointInRect(Input.mousePosition, pRegion.pDown))
                                {
                                    aTouchPos = Input.mousePosition;
                                    return true;
                                }
                                break;
                            case enControlButton.RegionUp:
                                if (clGeoFunctions.mPointInRect(Input.mousePosition, pRegion.pUp))
                                {
                                    aTouchPos = Input.mousePosition;
                                    return true;
                                }
                                break;
                        }
                    }
                    break;
                case enControlType.Keyboard:
                    // The keyboard path reports the key state but never sets aTouchPos.
                    lIsPressed = Input.GetKey(cCONTROL_KEYCODE[(int)aID]);
                    break;
            }
        }

        return lIsPressed;
    }

    //---
    public bool mIsControlUp(enControlButton aID)
    {
        bool lIsUp = false;

        if (pEnabled)
        {
            switch (pType)
            {
                case enControlType.Touch:
                    for (int i = 0, lTouchCount = Input.touchCount; i < lTouchCount; i++)
                    {
                        Touch lTouch = Input.GetTouch(i);

                        // Only touches that end this frame count, and the end position must lie
                        // inside the region.
                        if (lTouch.phase == TouchPhase.Ended)
                        {
                            switch (aID)
                            {
                                case enControlButton.RegionDown:
                                    if (clGeoFunctions.mPointInRect(lTouch.position, pRegion.pDown))
                                    {
                                        return true;
                                    }
                                    break;
                                case enControlButton.RegionUp:
                                    if (clGeoFunctions.mPointInRect(lTouch.position, pRegion.pUp))
                                    {
                                        return true;
                                    }
                                    break;
                            }
                        }
                    }
                    break;
                case enControlType.Mouse:
                    // The release position decides, so a press that began elsewhere and ends
                    // inside the region still reports Up.
                    if (Input.GetMouseButtonUp(0))
                    {
                        switch (aID)
                        {
                            case enControlButton.RegionDown:
                                if (clGeoFunctions.mPointInRect(Input.mousePosition, pRegion.pDown))
                                {
                                    return true;
                                }
                                break;
                            case enControlButton.RegionUp:
                                if (clGeoFunctions.mPointInRect(Input.mousePosition, pRegion.pUp))
                                {
                                    return true;
                                }
                                break;
                        }
                    }
                    break;
                case enControlType.Keyboard:
                    lIsUp = Input.GetKeyUp(cCONTROL_KEYCODE[(int)aID]);
                    break;
            }
        }

        return lIsUp;
    }
}
