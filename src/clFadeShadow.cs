/*
 * Wraps a clMenuColorFader in a small state machine that fades an object in, holds it, fades it
 * out on request and then destroys it. Start moves the object under the menu manager and starts
 * the fade in. Update polls the fader's currentState to step from fade in to idle, then to fade
 * out, then to waiting for destruction.
 */
using UnityEngine;

public class clFadeShadow : MonoBehaviour {

    public const int STATE_FADE_IN = 0;
    public const int STATE_IDLE = 1;
    public const int STATE_FADE_OUT = 2;
    public const int STATE_WAIT_DIE = 3;

    public clMenuColorFader fader;
    public int currentState;
    private bool fadeOutWasRequested;
    
	void Start () 
    {
        gameObject.transform.parent = clMenuManager.GetInstance().gameObject.transform;

        currentState = STATE_FADE_IN;
        fader.FadeIn();
	}
	
	void Update () 
    {
        switch(currentState)
        {
            case STATE_FADE_IN:
                if (fader.currentState == clMenuColorFader.STATE.STATE_IDLE)//wait for the fade in
                {
                    currentState = STATE_IDLE;
                }
           
                break;

            case STATE_IDLE:
                // A request made during the fade in stays in the flag and is acted on once the
                // fader is idle.
                if (fadeOutWasRequested == true)
                {
                    fader.FadeOut();
                    currentState = STATE_FADE_OUT;
                }

                break;

            case STATE_FADE_OUT:
                if (fader.currentState == clMenuColorFader.STATE.STATE_IDLE)//wait for the fade out
                {
                    currentState = STATE_WAIT_DIE;
                    GameObject.DestroyObject(gameObject, 0.1F);
                }
                break;

            case STATE_WAIT_DIE:
                
                break;

        }
	}

    #region public functions

    public void RequestfadeOut()
    {
        fadeOutWasRequested = true;
    }

    #endregion
}
