/*
 * Eases a menu item's local scale to pScaledIn or pScaledOut linearly over pTime seconds, with
 * Update advancing it each frame. SetScaledOut jumps straight to the resting scale and cancels any
 * ease in progress.
 */
using UnityEngine;

/*---------------------------------------------------------------------------------------
 * 
 * 	Class name:		clMenuScaler
 * 
 *	Description:	Scales a menu item up to pScaledIn (ScaleIn) and back to its resting
 *					pScaledOut (ScaleOut, SetScaledOut)
 * 
---------------------------------------------------------------------------------------*/
public class clMenuScaler : MonoBehaviour
{
    public Vector3 pScaledIn = new Vector3(1.2f, 1.2f, 1.0f);
    public Vector3 pScaledOut = new Vector3(1.0f, 1.0f, 1.0f);
    /// <summary>
    /// Seconds a scale takes.
    /// </summary>
    public float pTime = 0.2f;

    private Vector3 pFrom;
    private Vector3 pTo;
    private float pElapsed;
    private bool pScaling;

    //---
    private void mScaleTo(Vector3 aScale)
    {
        // Starting from the current scale lets ScaleOut during an unfinished ScaleIn turn back
        // from where it is, still taking the full pTime.
        pFrom = transform.localScale;
        pTo = aScale;
        pElapsed = 0.0f;
        pScaling = true;
    }

    //---
    public void ScaleIn()
    {
        mScaleTo(pScaledIn);
    }

    public void ScaleOut()
    {
        mScaleTo(pScaledOut);
    }

    public void SetScaledOut()
    {
        pScaling = false;
        transform.localScale = pScaledOut;
    }

    //---
    private void Update()
    {
        if (pScaling)
        {
            pElapsed += Time.deltaTime;
            transform.localScale = Vector3.Lerp(pFrom, pTo, pElapsed / pTime);
            if (pElapsed >= pTime)
            {
                // Setting pTo exactly removes any overshoot or shortfall in the last frame's
                // fraction.
                pScaling = false;
                transform.localScale = pTo;
            }
        }
    }
}
