using UnityEngine;

/*---------------------------------------------------------------------------------------
 * 
 * 	Class name:		clInterpolator
 * 
 *	Description:	Runs a value from 0 to 1 over a time, one frame at a time
 * 
---------------------------------------------------------------------------------------*/
public class clInterpolator
{
    /// <summary>
    /// 0..1 over pTime, after pDelay seconds; process() reports the end once pHold more seconds
    /// have passed.
    /// </summary>
    public float currentIntepolationValue;

    private float pTime;
    private float pDelay;
    private float pHold;
    private float pElapsed;
    private bool pPaused;

    //---
    public clInterpolator(float aTime, float aDelay, float aHold, bool aPaused)
    {
        updateParameters(aTime, aDelay, aHold);
        pPaused = aPaused;
        reset();
    }

    //---
    public void updateParameters(float aTime, float aDelay, float aHold)
    {
        pTime = aTime;
        pDelay = aDelay;
        pHold = aHold;
    }

    //---
    public void reset()
    {
        pElapsed = 0.0f;
        currentIntepolationValue = 0.0f;
    }

    //---
    public void start()
    {
        pPaused = false;
    }

    //---
    /// <summary>
    /// Advances by the frame time; returns 1 once done, else 0.
    /// </summary>
    public int process()
    {
        if (!pPaused)
        {
            pElapsed += Time.deltaTime;
        }

        currentIntepolationValue = (pElapsed >= pDelay + pTime) ? 1.0f : Mathf.Clamp01((pElapsed - pDelay) / pTime);

        return (pElapsed >= pDelay + pTime + pHold) ? 1 : 0;
    }
}
