//File Name: clMenuColorFader.cs
//This script will handle the fading of an Object by changing its alpha values, this can
//be used for buttons, lables, background images etc.
//Be aware that this script should not be assigned to an object which itself is achieving a fade
//by manipulating its alpha value, as it would interfer with this scripts values.

using UnityEngine;

public class clMenuColorFader : MonoBehaviour
{

    /// <summary>
    /// This is the fade phase: Update lerps the colour during the two fade states and does nothing
    /// in STATE_IDLE.
    /// </summary>
    public enum STATE
    {
        STATE_FADE_IN,
        STATE_IDLE,
        STATE_FADE_OUT
    }

    /// <summary>
    /// This sets what happens when a fade ends. STYLE_DEFAULT goes idle, and STYLE_LOOP keeps
    /// alternating fade in and fade out without end. STYLE_LOOP_ONCE stops after two completed
    /// fades, for example one fade in then one fade out.
    /// </summary>
    public enum STYLE
    {
        STYLE_DEFAULT,
        STYLE_LOOP,
        STYLE_LOOP_ONCE
    }

    public STATE initialState;
    public STYLE style;
    /// <summary>
    /// These are the colours at either end of a fade; by default both are white, going from alpha 0
    /// to alpha 1.
    /// </summary>
    public Color fadedOutColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
    public Color fadedInColor = new Color(1.0f, 1.0f, 1.0f, 1.0f);
    /// <summary>
    /// currentState drives Update, and previousState records the last fade direction. Awake,
    /// SetFadedIn, SetFadedOut and the default style on completion all set previousState.
    /// </summary>
    public STATE currentState;
    public STATE previousState;

    public SpriteRenderer fadeSprite;
    public TextMesh textObject;

    /// <summary>
    /// When false, only alpha is lerped and the red, green and blue of fadedInColor are used in
    /// both directions. When true, all four channels are lerped.
    /// </summary>
    public bool lerpRgb;

    /// <summary>
    /// Awake reads this only once, when it builds the interpolator, so later changes to this field
    /// have no effect; use UpdateInterpolationTime instead.
    /// </summary>
    public float interpolationTime = 1.0f;
    /// <summary>
    /// Counts completed fades for STYLE_LOOP_ONCE; FadeIn and FadeOut clear it unless told to keep
    /// it.
    /// </summary>
    int loopCount;

    clInterpolator interpolator;

    /// <summary>
    /// Chooses whether fades write to fadeSprite or to textObject.
    /// </summary>
    private bool targetIsSprite = true;

    /// <summary>
    /// These are inspector toggles for testing, and Update clears each one after calling the fade
    /// once. Fade out is handled second, so with both set in one frame the fade out wins.
    /// </summary>
    public bool DEBUG_FADE_OUT_REQUEST = false;
    public bool DEBUG_FADE_IN_REQUEST = false;

    void Awake()
    {
        previousState = currentState = initialState;


        // For the target, an assigned or same-object SpriteRenderer takes priority; otherwise an
        // assigned TextMesh, or one found on this object, is used.
        if (fadeSprite == null)
        {
            fadeSprite = gameObject.GetComponent<SpriteRenderer>();
        }

        if( fadeSprite != null )
        {
            targetIsSprite = true;
        }
        else if (textObject == null)
        {
            textObject = gameObject.GetComponent<TextMesh>();

            if (textObject == null)
            {
                Debug.Log("ERROR: No sprite or Textmesh found!");
            }
            else
            {
                targetIsSprite = false;
            }
        }
        else
        {
            targetIsSprite = false;
        }

        interpolator = new clInterpolator(interpolationTime, 0.0f, 0.0f, false);

        loopCount = 0;

        // Sets the starting colour so a fade begins from the opposite end; for example,
        // STATE_FADE_IN starts at fadedOutColor.
        switch (initialState)
        {
            case STATE.STATE_IDLE:
                break;
            case STATE.STATE_FADE_IN:
				if (targetIsSprite)
				{
					fadeSprite.color = fadedOutColor;
				}
				else
				{
					textObject.color = fadedOutColor;
				}
				previousState = clMenuColorFader.STATE.STATE_FADE_IN;
                break;
            case STATE.STATE_FADE_OUT:
				if (targetIsSprite)
				{
					fadeSprite.color = fadedInColor;
				}
				else
				{
					textObject.color = fadedInColor;
				}
				previousState = clMenuColorFader.STATE.STATE_FADE_OUT;
                break;
        }
    }

    /// <summary>
    /// Restarts the interpolator from the beginning even mid-fade, so a fade always runs from its
    /// start colour rather than from the current colour. bypassLoopCountReset keeps loopCount for
    /// the loop-once chain.
    /// </summary>
    public void FadeIn( bool bypassLoopCountReset = false)
    {
        interpolator.reset();
        interpolator.start();
        currentState = STATE.STATE_FADE_IN;

        if ( !bypassLoopCountReset )
        {
            loopCount = 0;
        }
    }

    public void FadeOut( bool bypassLoopCountReset = false)
    {
        interpolator.reset();
        interpolator.start();
        currentState = STATE.STATE_FADE_OUT;

        if (!bypassLoopCountReset)
        {
            loopCount = 0;
        }
    }

	/// <summary>
	/// Jumps straight to the end colour without touching currentState or the interpolator, so a
	/// fade that is still running will overwrite it on the next Update.
	/// </summary>
	public void SetFadedIn()
	{
		if ( targetIsSprite )
		{
			fadeSprite.color = fadedInColor;
		}
		else
		{
			textObject.color = fadedInColor;
		}
		
		previousState = clMenuColorFader.STATE.STATE_FADE_IN;
	}

	public void SetFadedOut()
	{
		if ( targetIsSprite )
		{
			fadeSprite.color = fadedOutColor;
		}
		else
		{
			textObject.color = fadedOutColor;
		}
		
		previousState = clMenuColorFader.STATE.STATE_FADE_OUT;
	}

    /// <summary>
    /// Debug requests are handled before the state switch, so a requested fade starts processing in
    /// the same frame.
    /// </summary>
    void Update()
    {
        if( DEBUG_FADE_IN_REQUEST )
        {
            DEBUG_FADE_IN_REQUEST = false;
            FadeIn();
        }

        if( DEBUG_FADE_OUT_REQUEST )
        {
            DEBUG_FADE_OUT_REQUEST = false;
            FadeOut();
        }

        switch (currentState)
        {
            case STATE.STATE_IDLE:
				break;
            case STATE.STATE_FADE_IN:
				// process returning 1 marks the end of the fade, but the colour for this frame is
				// still written first.
				int fadeInComplete = interpolator.process();

                if (!lerpRgb)
                {
                    if( targetIsSprite )
                    {
                        // Mathf.Lerp clamps its weight to 0..1, so with alpha going from 0 to 1
                        // and a value of 0.25 the fade in sets alpha 0.25.
                        fadeSprite.color = new Color(fadedInColor.r, fadedInColor.g, fadedInColor.b, Mathf.Lerp(fadedOutColor.a, fadedInColor.a, interpolator.currentIntepolationValue));
                    }
                    else
                    {
                        textObject.color = new Color(fadedInColor.r, fadedInColor.g, fadedInColor.b, Mathf.Lerp(fadedOutColor.a, fadedInColor.a, interpolator.currentIntepolationValue));
                    }
                }
                else
                {
                    if( targetIsSprite )
                    {
                        fadeSprite.color = new Color(Mathf.Lerp(fadedOutColor.r, fadedInColor.r, interpolator.currentIntepolationValue), Mathf.Lerp(fadedOutColor.g, fadedInColor.g, interpolator.currentIntepolationValue), Mathf.Lerp(fadedOutColor.b, fadedInColor.b, interpolator.currentIntepolationValue), Mathf.Lerp(fadedOutColor.a, fadedInColor.a, interpolator.currentIntepolationValue));
                    }
                    else
                    {
                        textObject.color = new Color(Mathf.Lerp(fadedOutColor.r, fadedInColor.r, interpolator.currentIntepolationValue), Mathf.Lerp(fadedOutColor.g, fadedInColor.g, interpolator.currentIntepolationValue), Mathf.Lerp(fadedOutColor.b, fadedInColor.b, interpolator.currentIntepolationValue), Mathf.Lerp(fadedOutColor.a, fadedInColor.a, interpolator.currentIntepolationValue));
                    }
                }

                if (fadeInComplete == 1)
                {
                    switch (style)
                    {
                        case STYLE.STYLE_DEFAULT:
                            previousState = currentState;
                            currentState = STATE.STATE_IDLE;
                            break;

                        case STYLE.STYLE_LOOP:
                            FadeOut();
                            break;

                        // Loop-once trace after FadeIn(): this completion makes loopCount 1 and
                        // starts FadeOut(true), which keeps the count. The fade out then makes it
                        // 2, which is above 1, and the fader goes idle.
                        case STYLE.STYLE_LOOP_ONCE:
                            loopCount++;

                            if (loopCount > 1)
                            {
                                currentState = STATE.STATE_IDLE;
                            }
                            else
                            {
                                FadeOut(true);
                            }
                            break;
                    }
                }
                break;
            case STATE.STATE_FADE_OUT:
				int fadeOutComplete = interpolator.process();

                if (!lerpRgb)
                {
                    if( targetIsSprite )
                    {
                        // This is the same lerp run backwards, from fadedInColor to fadedOutColor:
                        // a value of 0.25 with alpha going from 1 to 0 gives alpha 0.75.
                        fadeSprite.color = new Color(fadedInColor.r, fadedInColor.g, fadedInColor.b, Mathf.Lerp(fadedInColor.a, fadedOutColor.a, interpolator.currentIntepolationValue));
                    }
                    else
                    {
                        textObject.color = new Color(fadedInColor.r, fadedInColor.g, fadedInColor.b, Mathf.Lerp(fadedInColor.a, fadedOutColor.a, interpolator.currentIntepolationValue));
                    }
                }
                else{
                    if( targetIsSprite )
                    {
                        fadeSprite.color = new Color(Mathf.Lerp(fadedInColor.r, fadedOutColor.r, interpolator.currentIntepolationValue), Mathf.Lerp(fadedInColor.g, fadedOutColor.g, interpolator.currentIntepolationValue), Mathf.Lerp(fadedInColor.b, fadedOutColor.b, interpolator.currentIntepolationValue), Mathf.Lerp(fadedInColor.a, fadedOutColor.a, interpolator.currentIntepolationValue));
                    }
                    else
                    {
                        textObject.color = new Color(Mathf.Lerp(fadedInColor.r, fadedOutColor.r, interpolator.currentIntepolationValue), Mathf.Lerp(fadedInColor.g, fadedOutColor.g, interpolator.currentIntepolationValue), Mathf.Lerp(fadedInColor.b, fadedOutColor.b, interpolator.currentIntepolationValue), Mathf.Lerp(fadedInColor.a, fadedOutColor.a, interpolator.currentIntepolationValue));
                    }
                }

                if (fadeOutComplete == 1)
                {
                    switch (style)
                    {
                        case STYLE.STYLE_DEFAULT:
                            previousState = currentState;
                            currentState = STATE.STATE_IDLE;
                            break;

                        case STYLE.STYLE_LOOP:
                            FadeIn();
                            break;

                        case STYLE.STYLE_LOOP_ONCE:
                            loopCount++;

                            if (loopCount > 1)
                            {
                                currentState = STATE.STATE_IDLE;
                            }
                            else
                            {
                                FadeIn(true);
                            }
                            break;
                    }
                }
                break;
        }
    }

    
    /// <summary>
    /// A looping fader is never idle by this test, even when currentState is STATE_IDLE.
    /// </summary>
    public bool IsIdle()
    {
        if (style == STYLE.STYLE_LOOP)
        {
            return false;
        }
        else
        {
            return (currentState == STATE.STATE_IDLE);
        }
    }

    /// <summary>
    /// Changes the timing of the existing interpolator, while the interpolationTime field itself is
    /// left as it was.
    /// </summary>
    public void UpdateInterpolationTime(float t)
    {
        interpolator.updateParameters( t , 0.0f , 0.0f );
    }
}
