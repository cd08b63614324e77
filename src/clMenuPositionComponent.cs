/*
 * Moves a menu pivot between its showing and hidden local positions. It can jump there at once or
 * spring there linearly over pTime seconds, with Update advancing the spring by the frame time. A
 * spring starts from wherever the pivot is now, so a reverse request mid-way carries on from that
 * point. IsIdle stays false until the spring ends, and callers can poll it to learn when a move is
 * done.
 */
using UnityEngine;

/*---------------------------------------------------------------------------------------
 * 
 * 	Class name:		clMenuPositionComponent
 * 
 *	Description:	Menu pivot that moves between its showing and hidden local positions
 * 
---------------------------------------------------------------------------------------*/
public class clMenuPositionComponent : MonoBehaviour
{
    public Vector3 pShowingPosition;
    public Vector3 pHiddenPosition;
    /// <summary>
    /// Seconds a spring takes.
    /// </summary>
    public float pTime = 0.4f;

    private Vector3 pFrom;
    private Vector3 pTo;
    private float pElapsed;
    private bool pMoving;

    //---
    private void mSpringTo(Vector3 aPosition)
    {
        pFrom = transform.localPosition;
        pTo = aPosition;
        pElapsed = 0.0f;
        pMoving = true;
    }

    //---
    private void mSnapTo(Vector3 aPosition)
    {
        // Clearing pMoving stops Update from overriding the position and makes IsIdle true.
        pMoving = false;
        transform.localPosition = aPosition;
    }

    //---
    public void SpringToShowingPosition()
    {
        mSpringTo(pShowingPosition);
    }

    public void SpringToHiddenPosition()
    {
        mSpringTo(pHiddenPosition);
    }

    public void SnapToShowingPosition()
    {
        mSnapTo(pShowingPosition);
    }

    public void SnapToHiddenPosition()
    {
        mSnapTo(pHiddenPosition);
    }

    public bool IsIdle()
    {
        return !pMoving;
    }

    //---
    private void Update()
    {
        if (pMoving)
        {
            pElapsed += Time.deltaTime;
            // Lerp clamps the fraction, and the snap below lands exactly on pTo. For example,
            // pTime 0.4 with 0.1 s frames gives fractions 0.25, 0.5, 0.75, then about 1.
            transform.localPosition = Vector3.Lerp(pFrom, pTo, pElapsed / pTime);
            if (pElapsed >= pTime)
            {
                mSnapTo(pTo);
            }
        }
    }
}
