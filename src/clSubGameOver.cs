/*
 * Runs the game-over screen. Start saves the profile, reads the run's score, best score and token
 * balance, fills the targets of three value fields, and decides which gift, video-reward and
 * unlock offers to show. Update then waits for the main pivot to stop, and counts each nonzero
 * field up to its target in a few timed steps, one field after another. Separately, it enables
 * button input only once the menu manager reports idle and no touch or mouse press is held. Button
 * presses arrive as notifications and go to the NTF_ methods of the same names. Static fields keep
 * gift timing, gift turn and the rate counter across every game-over screen in a session.
 */
using UnityEngine;

public class clSubGameOver : clSubMenu
{
    public TextMesh[] pDataDesc;
    /// <summary>
    /// Indexes shared by pDataDesc, pDataValues, dataTargetValues and dataBufferValues, so both
    /// inspector arrays need at least DATA_FIELD_COUNT entries; Start gives no description text to
    /// the stars entry.
    /// </summary>
    public const int DV_LEVEL_SCORE = 0;
    public const int DV_TOTAL_SCORE = 1;
    public const int DV_TOTAL_STARS = 2;
    public const int DATA_FIELD_COUNT = 3;

    public TextMesh[] pDataValues;

    /// <summary>
    /// Update compares currentState against these exact values, and it reaches
    /// STATE_SETUP_NEXT_BANG_FIELD from STATE_WAIT_STOP_MOVING with currentState++, so those two
    /// must stay 0 and 1.
    /// </summary>
    const int STATE_WAIT_STOP_MOVING = 0;
    const int STATE_SETUP_NEXT_BANG_FIELD = 1;
    const int STATE_BANG_FIELD = 2;
    const int STATE_BANG_OVER = 30;
    const int STATE_IDLE = 40;


    /// <summary>
    /// Filled in one call through mGetScore's out parameters; pPrevious is the best score before
    /// this run, and it is used only when pNewBest is set.
    /// </summary>
    struct stScore
    {
        public int pPrevious; // 0
        public int pCurrent; // 1
        public int pBest; //2
        public bool pNewBest; // 3
    }
    private stScore pScore;

    public static int oldStarCount;

    public int currentState;
    public int currentFieldIndex;
    /// <summary>
    /// A field's step is its target divided by 5 with integer truncation, so the count can take one
    /// extra step: a target of 1234 steps by 246 through 246, 492, 738, 984 and 1230, and the sixth
    /// step is clamped to 1234.
    /// </summary>
    const int INCREMENT_STEPS_PER_FIELD = 5;
    const float INCREMENT_DELAY_PER_STEP = 0.016f;

    /// <summary>
    /// Targets hold the final value of each field, and buffers hold the value on screen now; a
    /// field's count starts from its buffer, not from zero.
    /// </summary>
    int[] dataTargetValues;
    int[] dataBufferValues;
    int currentFieldIncrementAmmount;
    float incrementElapsedTime;
    bool soundCounterFlipState = false;


    private float elapsedTime;

	public clMenuPositionComponent pMainPivot;
	public Texture2D gameIconShare;
    public SpriteRenderer shareFrame;
    public SpriteRenderer sharePicture;
    public clMenuTouchComponent shareCamButton;

    public Transform dataPivotTransform;

    public Transform currencyPivot;
    public SpriteRenderer currencySprite;

    public GameObject pFreeCoinsPivot;
    bool freeCoinsButtonIsActive;
    /// <summary>
    /// When it is 0, the first-game-over gift is pending; Start, EvaluateFreeCoinsOpportunity and
    /// ExecuteGift test it, and ExecuteGift sets it back to -1 once the gift is paid.
    /// </summary>
    public static int freeGiftOnFirstGameOverState = -1;
    public static bool hasInitializedGiftTimeInFirstRun = false;
    /// <summary>
    /// Parallel tables indexed by currentFreeGiftTurn, with intervals in seconds (300, 600, 1200,
    /// then 1800). ExecuteGift wraps the turn using the star table's length and also indexes the
    /// intervals with it, so both tables must keep the same length.
    /// </summary>
    public static int[] cFREE_GIFT_INTERVALS = { 5*cMINUTE, 10 * cMINUTE, 20*cMINUTE, 30*cMINUTE, 30*cMINUTE, 30*cMINUTE};
    public static int[] cFREE_GIFT_STAR_AMOUNT = {30, 20, 10, 10, 10, 10};

    public static int currentFreeGiftTurn = 0;

    /// <summary>
    /// Static, so it counts game-over screens across the session; only screens where rating is
    /// enabled and a connection exists count, and the fourth one resets it to 0.
    /// </summary>
    public static int askToRateCounter = 0;

    int popupIncentivised_ID;

    public clMenuTouchComponent pVideoRewardTouchComponent;
    public TextMesh txtVideoRewardAmount;
    public const int cVIDEO_REWARD_STAR_AMOUNT = 50;

	public GameObject pUnlockRandomPivot;
    public Color colorUnlockDisabled;

    public const int cGIFT_INTERVAL_IN_SECONDS = 240;

    /// <summary>
    /// Compared against Time.time, the seconds since startup; the gift is available once Time.time
    /// reaches it, so -1 makes it available at once.
    /// </summary>
    public static double nextGiftTime;
    const int cMINUTE = 60;
    /// <summary>
    /// Used three ways: as the first-game-over gift amount, as the token cost that UnlockRandomBall
    /// deducts, and as the balance that EvaluateCanUnlockCharacter needs before it shows the unlock
    /// offer.
    /// </summary>
    public const int cFREE_GIFT_FIRST_REWARD_HARDCODED_AMMOUNT = 100;

    public GameObject pGiftPivot;
    public clMenuTouchComponent pFreeGiftTouchComponent;

    /// <summary>
    /// -1 means idle; Start sets 2, and Update counts it down each frame and calls
    /// FinishScreenShareCapture when it reaches zero, two frames after the screen grab request.
    /// </summary>
    public int waitFramesForCamGrabCounter = -1;

    //The good old fix for the extra arrows that remain on screen after the
    // transition between screens
    public clMenuTouchComponent[] buttonsToActivateArray;
    /// <summary>
    /// Set once Update has enabled the buttons, so the enabling happens a single time for each
    /// instance of this screen.
    /// </summary>
    public bool hasEnabledButton;

    /// <summary>
    /// Set by the offer checks; Update reads willActivateFreeGift and willActivateVideoReward to
    /// decide whether those two touch components get input along with buttonsToActivateArray.
    /// </summary>
    public bool willActivateUnlockRandomBall;
    public bool willActivateVideoReward;
    public bool willActivateFreeGift;

    void Start()
    {
        // The static flag limits this to the first game-over screen of the process: if the
        // first-game-over gift is pending, the gift is due now; otherwise turn 0 is scheduled 300
        // seconds from now.
        if (!hasInitializedGiftTimeInFirstRun)
        {
            hasInitializedGiftTimeInFirstRun = true;
								if (freeGiftOnFirstGameOverState==0)
					{
						nextGiftTime = Time.time;
						
						}
					else
					{
						currentFreeGiftTurn = 0;
	            		nextGiftTime = Time.time + cFREE_GIFT_INTERVALS[currentFreeGiftTurn];
						}
        }
        


        // All buttons begin without input, and Update turns them on later, once the menu is idle
        // and nothing is pressed.
        hasEnabledButton = false;
        for(int i=0; i < buttonsToActivateArray.Length; i++)
        {
            buttonsToActivateArray[i].SetInputEnabled(false);
        }
        pFreeGiftTouchComponent.SetInputEnabled(false);
        pVideoRewardTouchComponent.SetInputEnabled(false);

        // Descriptions are picked from the localized tables by the current language index.
        pDataDesc[DV_LEVEL_SCORE].text = clLocStrings.cLST_SUB_GAME_OVER_DESC_SCORE[ clGameData.pLocalization.pLanguageIdx ];
        pDataDesc[DV_TOTAL_SCORE].text = clLocStrings.cLST_SUB_GAME_OVER_DESC_BEST[ clGameData.pLocalization.pLanguageIdx ];

        pFreeCoinsPivot.SetActive(false);
        freeCoinsButtonIsActive = false;

        pUnlockRandomPivot.SetActive(false);
        pGiftPivot.SetActive(false);

        elapsedTime = 0.0f;

        dataTargetValues = new int[DATA_FIELD_COUNT];
        dataBufferValues = new int[DATA_FIELD_COUNT];

        clGameRefs.pProfileManager.mSaveData();
        // The profile is saved first; the previous, current and best scores and the new-best flag
        // then come out in one call.
        clGameRefs.pProfileManager.mGetScore(out pScore.pPrevious, out pScore.pCurrent, out pScore.pBest, out pScore.pNewBest);
        dataTargetValues[DV_LEVEL_SCORE] = pScore.pCurrent;
        dataTargetValues[DV_TOTAL_SCORE] = pScore.pBest;
        dataTargetValues[DV_TOTAL_STARS] = clGameRefs.pProfileManager.mGetShopTokens();

        // Zeroes every buffer. The next lines then preload the total-score and stars buffers, so
        // mainly the level score counts up from 0. With a new best (previous 800, best 1000) the
        // total score counts from 800 in steps of 200 and ends in one step. Without one, the
        // buffer already equals the target, so its first step clamps and ends the field at once.
        ResetValueFields();

        if (pScore.pNewBest)
        {
            dataBufferValues[DV_TOTAL_SCORE] = pScore.pPrevious;
            pDataValues[DV_TOTAL_SCORE].text = clAuxFunctions.mFormatValue(pScore.pPrevious);
        }
        else
        {
            dataBufferValues[DV_TOTAL_SCORE] = pScore.pBest;
            pDataValues[DV_TOTAL_SCORE].text = clAuxFunctions.mFormatValue(pScore.pBest);
        }

        dataBufferValues[DV_TOTAL_STARS] = clGameRefs.pProfileManager.mGetShopTokens();
        UpdatePlayerCurrency();

        currentState = STATE_WAIT_STOP_MOVING;

        txtVideoRewardAmount.text = cVIDEO_REWARD_STAR_AMOUNT.ToString();



        // Must run after the input disabling above, because it can set the willActivate flags that
        // Update reads when it enables input.
        EvaluateFreeCoinsOpportunity();

        // The share frame is hidden before the camera is asked to grab the screen, and the
        // two-frame countdown gives the grab time to finish before FinishScreenShareCapture runs.
        shareFrame.gameObject.SetActive(false);
        clGameRefs.pMainCamera.pScript.RequestGrabScreen();
        waitFramesForCamGrabCounter = 2;

        // Every fourth qualifying game-over screen resets the counter; GetIsNewRateSystem as shown
        // returns false, so this path only advances and resets the counter.
        if (clGameRefs.pProfileManager.mGetRateEnabled() && clSubMain.VerifyInternetNoPopup())
        {
            askToRateCounter++;
            if (askToRateCounter > 3)
            {
                askToRateCounter = 0;
                if (clSubMain.GetIsNewRateSystem())
                {
                    clSubMain.ExecuteRateApp();
                }
            }
        }
    }

    /// <summary>
    /// Sets each buffer to 0 and writes the raw "0" text, without mFormatValue.
    /// </summary>
    void ResetValueFields()
    {
        for (int i = 0; i < DATA_FIELD_COUNT; i++)
        {
            dataBufferValues[i] = 0;
            pDataValues[i].text = dataBufferValues[i].ToString();
        }
    }

    void Update()
    {
        // Runs whatever the count-up state is, so the share capture finishes even while fields are
        // still counting.
        if (waitFramesForCamGrabCounter > 0)
        {
            waitFramesForCamGrabCounter--;
            if (waitFramesForCamGrabCounter <= 0)
            {

                waitFramesForCamGrabCounter = -1;
                FinishScreenShareCapture();
            }
        }

        if (currentState == STATE_WAIT_STOP_MOVING)
        {
            if (pMainPivot.IsIdle())
            {
                // Set to -1 because the setup state increments before it checks, so the first
                // field checked is index 0.
                currentFieldIndex = -1;
                currentState++;
            }
        }
        else if (currentState == STATE_SETUP_NEXT_BANG_FIELD)
        {
            // Moves past the field just finished, then skips fields whose target is 0; a negative
            // target counts as nonzero. With three fields the loop ends within four passes, so the
            // 500 guard only logs and breaks.
            currentFieldIndex++;

            // Loop until any field with value or reach end of fields
            int i = 0;
            while (true)
            {
                i++;

                if (currentFieldIndex >= DATA_FIELD_COUNT)
                {
                    // End incrementation, go to last state
                    break;
                }
                else if (dataTargetValues[currentFieldIndex] != 0)
                {
                    // Found the first field with value
                    break;
                }
                else
                {
                    // Field has no value, increase and loop again
                    currentFieldIndex++;
                }

                if (i > 500)
                {
                    Debug.Log("WARNING: Loop prevent trigger! Something is wrong...");
                    break;
                }
            }


            // An index past the last field means every field is done; otherwise the found field's
            // description and value scale in and its count begins.
            if (currentFieldIndex < DATA_FIELD_COUNT)
            {
                if (pDataDesc[currentFieldIndex] != null)
                {
                    clMenuScaler scaler = pDataDesc[currentFieldIndex].gameObject.GetComponent<clMenuScaler>();
                    if (scaler != null)
                    {
                        scaler.ScaleIn();
                    }
                }

                if (pDataValues[currentFieldIndex] != null)
                {
                    clMenuScaler scaler = pDataValues[currentFieldIndex].gameObject.GetComponent<clMenuScaler>();
                    if (scaler != null)
                    {
                        scaler.ScaleIn();
                    }
                }

                // Small targets still take a step of at least 1: a target of 3 gives 3 / 5 = 0,
                // raised to 1, so the field counts 1, 2, 3.
                currentFieldIncrementAmmount = dataTargetValues[currentFieldIndex] / INCREMENT_STEPS_PER_FIELD;
                if (currentFieldIncrementAmmount <= 0)
                {
                    currentFieldIncrementAmmount = 1;
                }
                incrementElapsedTime = 0;
                currentState = STATE_BANG_FIELD;
            }
            else
            {
                currentState = STATE_BANG_OVER;
            }


        }//<-- STATE_SETUP_NEXT_BANG_FIELD
        else if (currentState == STATE_BANG_FIELD)
        {
            // At most one step per frame, because the timer resets to 0 on every step; with frames
            // longer than 0.016 s, every frame steps.
            incrementElapsedTime += Time.deltaTime;
            if (incrementElapsedTime > INCREMENT_DELAY_PER_STEP)
            {
                // The sound flag flips on each step, so the points sound plays on every second
                // step only.
                if (soundCounterFlipState)
                {
                    clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_POINTS);
                }
                soundCounterFlipState = !soundCounterFlipState;

                incrementElapsedTime = 0;
                dataBufferValues[currentFieldIndex] += currentFieldIncrementAmmount;

                // Overshoot is clamped to the target; the description scales out, the value jumps
                // to its scaled-out state, and the next frame looks for the next field.
                if (dataBufferValues[currentFieldIndex] >= dataTargetValues[currentFieldIndex])
                {
                    dataBufferValues[currentFieldIndex] = dataTargetValues[currentFieldIndex];

                    if (pDataDesc[currentFieldIndex] != null)
                    {
                        clMenuScaler scaler = pDataDesc[currentFieldIndex].gameObject.GetComponent<clMenuScaler>();
                        if (scaler != null)
                        {
                            scaler.ScaleOut();
                        }
                    }
                    if (pDataValues[currentFieldIndex] != null)
                    {
                        clMenuScaler scaler = pDataValues[currentFieldIndex].gameObject.GetComponent<clMenuScaler>();
                        if (scaler != null)
                        {
                            scaler.SetScaledOut();
                        }
                    }
                    // The high-score sound plays only when the best-score field finishes during a
                    // run that set a new best.
                    if (currentFieldIndex == DV_TOTAL_SCORE && pScore.pNewBest)
                    {
                        clGameRefs.pSoundManager.mPlaySound(clGameDefs.cSOUND_HIGHSCORE);
                    }
                    currentState = STATE_SETUP_NEXT_BANG_FIELD;
                }

                if (currentFieldIndex == DV_TOTAL_STARS)
                {
                    pDataValues[currentFieldIndex].text = clAuxFunctions.mFormatValue(dataBufferValues[currentFieldIndex]) + string.Empty;
                }
                else
                {
                    pDataValues[currentFieldIndex].text = clAuxFunctions.mFormatValue(dataBufferValues[currentFieldIndex]);
                }

            }
        }//<---STATE_BANG_FIELD
        else if (currentState == STATE_BANG_OVER)
        {
            // Passes straight to idle on the next frame; idle does nothing, so the count-up runs
            // once for each screen.
            currentState = STATE_IDLE;
        }
        else if (currentState == STATE_IDLE)
        {

        }

        // This check is separate from the count-up and waits until the menu manager is idle. On
        // desktop, a held Fire1 button counts as a press, and on any device an active touch does;
        // while either holds, the enabling waits for a later frame.
        if (hasEnabledButton == false)
        {
            if (clGameRefs.pMenuManager.pScript.IsMenuIdle())
            {
                bool phoneIsBusyWithTouch = false;
                if (SystemInfo.deviceType == DeviceType.Desktop)
                {
                    if (Input.GetButton("Fire1"))
                    {
                        phoneIsBusyWithTouch = true;
                    }
                }
                if (Input.touchCount > 0)
                {
                    phoneIsBusyWithTouch = true;
                }
                if (phoneIsBusyWithTouch == false)
                {
                    if (willActivateFreeGift)
                    {
                        pFreeGiftTouchComponent.SetInputEnabled(true);
                    }
                    if (willActivateVideoReward)
                    {
                        pVideoRewardTouchComponent.SetInputEnabled(true);
                    }
                    for (int i = 0; i < buttonsToActivateArray.Length; i++)
                    {
                        buttonsToActivateArray[i].SetInputEnabled(true);
                    }

                    hasEnabledButton = true;
                }
            }
        }
    }

    /// <summary>
    /// Starts the pivot moving; Update's first state waits until pMainPivot reports idle before
    /// counting starts.
    /// </summary>
    public override void SpringInComponents()
    {
        pMainPivot.SpringToShowingPosition();
    }

    public override void SpringOutComponents()
    {
        pMainPivot.SpringToHiddenPosition();
    }

    /// <summary>
    /// Each name has a public method of the same name here; UnRegisterObservers removes the same
    /// seventeen names, so add and remove them as a pair.
    /// </summary>
    public override void RegisterObservers()
    {
        base.RegisterObservers();

        clNotificationCenter.AddObserver(this, "NTF_GO_MENU_BTN");
        clNotificationCenter.AddObserver(this, "NTF_TRY_AGAIN_BTN");
        clNotificationCenter.AddObserver(this, "NTF_GAME_CENTER");
        clNotificationCenter.AddObserver(this, "NTF_FACEBOOK_RANT");

        clNotificationCenter.AddObserver(this, "NTF_GAMEOVER_SHARE_GRAB_COMPLETED");
        clNotificationCenter.AddObserver(this, "NTF_EXECUTE_SHARE");

        clNotificationCenter.AddObserver(this, "NTF_GO_SHOP_BTN");
        clNotificationCenter.AddObserver(this, "NTF_FREE_COINS_BTN");

        clNotificationCenter.AddObserver(this, "NTF_VIDEO_REWARD_SHOWN");
        clNotificationCenter.AddObserver(this, "NTF_VIDEO_REWARD_COMPLETE");

        clNotificationCenter.AddObserver(this, "NTF_UNLOCK_BTN");

        clNotificationCenter.AddObserver(this, "NTF_GIFT_BTN");

        clNotificationCenter.AddObserver(this, "NTF_RESTOREDATAPIVOTS");

        clNotificationCenter.AddObserver(this, "NTF_FACE_LIKE");
        clNotificationCenter.AddObserver(this, "NTF_BTN_RATE_APP");
        clNotificationCenter.AddObserver(this, "NTF_BTN_STATS");

        clNotificationCenter.AddObserver(this, "NTF_REEVALUATE_CHAR_UNLOCK");
    }
    public override void UnRegisterObservers()
    {
        base.UnRegisterObservers();

        clNotificationCenter.RemoveObserver(this, "NTF_GO_MENU_BTN");
        clNotificationCenter.RemoveObserver(this, "NTF_TRY_AGAIN_BTN");
        clNotificationCenter.RemoveObserver(this, "NTF_GAME_CENTER");
        clNotificationCenter.RemoveObserver(this, "NTF_FACEBOOK_RANT");

        clNotificationCenter.RemoveObserver(this, "NTF_GAMEOVER_SHARE_GRAB_COMPLETED");
        clNotificationCenter.RemoveObserver(this, "NTF_EXECUTE_SHARE");

        clNotificationCenter.RemoveObserver(this, "NTF_GO_SHOP_BTN");
        clNotificationCenter.RemoveObserver(this, "NTF_FREE_COINS_BTN");

        clNotificationCenter.RemoveObserver(this, "NTF_VIDEO_REWARD_SHOWN");
        clNotificationCenter.RemoveObserver(this, "NTF_VIDEO_REWARD_COMPLETE");

        clNotificationCenter.RemoveObserver(this, "NTF_UNLOCK_BTN");

        clNotificationCenter.RemoveObserver(this, "NTF_GIFT_BTN");

        clNotificationCenter.RemoveObserver(this, "NTF_RESTOREDATAPIVOTS");

        clNotificationCenter.RemoveObserver(this, "NTF_FACE_LIKE");
        clNotificationCenter.RemoveObserver(this, "NTF_BTN_RATE_APP");
        clNotificationCenter.RemoveObserver(this, "NTF_BTN_STATS");
        clNotificationCenter.RemoveObserver(this, "NTF_REEVALUATE_CHAR_UNLOCK");

    }

    /// <summary>
    /// Deducts 100 tokens without checking the balance; it relies on EvaluateCanUnlockCharacter
    /// showing the button only when at least 100 tokens remain and a product is purchasable. It
    /// marks a random purchasable product as owned and selected, hands its index to the unlock
    /// popup, and saves. The data and currency pivots are hidden under the popup, and its OK sends
    /// NTF_RESTOREDATAPIVOTS to show them again.
    /// </summary>
    void UnlockRandomBall()
    {
        clProfileManagerDefs.stShop stShopData = clGameRefs.pProfileManager.mGetShopData();
        stShopData.pTokens -= cFREE_GIFT_FIRST_REWARD_HARDCODED_AMMOUNT;
        int proposedIndex = clGameRefs.pProfileManager.mGetRandomProductForPurchase();
        stShopData.pProduct[proposedIndex] = true;
        stShopData.pIndex = proposedIndex;
        clPopupFunnyUnlock.BallToBeUnlockedIndex = proposedIndex;
        clGameRefs.pProfileManager.mSetShopData(stShopData);
        clGameRefs.pProfileManager.mSaveData();
        UpdatePlayerCurrency();

        clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(6, clLocStrings.cLST_POPUP_TITLE_CONGRATULATIONS[clGameData.pLocalization.pLanguageIdx], string.Empty, clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], "NTF_RESTOREDATAPIVOTS", false);

        currencyPivot.gameObject.SetActive(false);
        dataPivotTransform.gameObject.SetActive(false);
        pMainPivot.SnapToHiddenPosition();

		clMissionSystem.NotifyMissionEvent(11, 1);

        // The balance just dropped by 100, so the unlock offer is checked again and may hide or
        // grey out.
        EvaluateCanUnlockCharacter();
    }

    /// <summary>
    /// Callback of the unlock popup: it undoes the hiding done in UnlockRandomBall and snaps the
    /// main pivot back.
    /// </summary>
    public void NTF_RESTOREDATAPIVOTS()
    {
        currencyPivot.gameObject.SetActive(true);
        dataPivotTransform.gameObject.SetActive(true);
        pMainPivot.SnapToShowingPosition();
    }

    /// <summary>
    /// The amount is read for the current turn before the turn advances. A pending first-game-over
    /// gift pays 100 instead, clears the pending state and schedules turn 0. Otherwise the turn
    /// advances and wraps: turn 0 pays 30, and the next gift comes 600 seconds later at turn 1;
    /// turn 5 wraps back to 0 with 300 seconds.
    /// </summary>
    void ExecuteGift()
    {        
        int freeAmmount = cFREE_GIFT_STAR_AMOUNT[currentFreeGiftTurn];
		
        if (freeGiftOnFirstGameOverState == 0)
        {
            freeAmmount = cFREE_GIFT_FIRST_REWARD_HARDCODED_AMMOUNT;
            freeGiftOnFirstGameOverState = -1;
            currentFreeGiftTurn = 0;
            nextGiftTime = Time.time + cFREE_GIFT_INTERVALS[currentFreeGiftTurn];
        }
        else
        {
            if (currentFreeGiftTurn < cFREE_GIFT_STAR_AMOUNT.Length - 1)
            {
                // shift to next reward
                currentFreeGiftTurn++;
            }
            else
            {
                // Infinite loop for this bonuses
                currentFreeGiftTurn = 0;
            }
            nextGiftTime = Time.time + cFREE_GIFT_INTERVALS[currentFreeGiftTurn];
        }

        // The popup takes its amount from this static, so it must be set before RequestPopupOK;
        // the popup's OK sends NTF_REEVALUATE_CHAR_UNLOCK, since the new balance can make the
        // unlock affordable.
        clPopupEarnedStars.rewardAmount = freeAmmount;
        clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(7, clLocStrings.cLST_POPUP_TITLE_CONGRATULATIONS[clGameData.pLocalization.pLanguageIdx],
            clLocStrings.cLST_POPUP_MSG_YOU_EARNED[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], "NTF_REEVALUATE_CHAR_UNLOCK", true);

        clGameRefs.pProfileManager.mAddShopTokens(freeAmmount);
        clGameRefs.pProfileManager.mSaveData();

        UpdatePlayerCurrency();
        clMissionSystem.NotifyMissionEvent(7, 1);
    }

    /// <summary>
    /// Skips the rest of the count-up: it jumps to idle, puts every field in its finished look and
    /// writes every target value at once. It does nothing if the screen is already idle, so calling
    /// it twice is harmless.
    /// </summary>
    void CutTheCrap()
    {
        if (currentState != STATE_IDLE)
        {
            currentState = STATE_IDLE;
            for (int i = 0; i < DATA_FIELD_COUNT; i++)
            {
                if (pDataDesc[i] != null)
                {
                    clMenuScaler scaler = pDataDesc[i].gameObject.GetComponent<clMenuScaler>();
                    if (scaler != null)
                    {
                        scaler.ScaleOut();
                    }
                }
                if (pDataValues[i] != null)
                {
                    clMenuScaler scaler = pDataValues[i].gameObject.GetComponent<clMenuScaler>();
                    if (scaler != null)
                    {
                        scaler.SetScaledOut();
                    }
                }
                pDataValues[i].text = clAuxFunctions.mFormatValue(dataTargetValues[i]);
            }
        }
    }

    void SetDataPivotCenterScreen()
    {
    	dataPivotTransform.localPosition = new Vector3(dataPivotTransform.localPosition.x, 1.14f, dataPivotTransform.localPosition.z);
    }

    //==========================================
	
	void UpdatePlayerCurrency()
    {
        // Writes the live token balance straight into the stars field, without the count-up
        // buffers; the stars field is counting right after Start, where it starts already equal to
        // its target.
        pDataValues[DV_TOTAL_STARS].text = clAuxFunctions.mFormatValue(clGameRefs.pProfileManager.mGetShopTokens());
    }
    void EvaluateFreeCoinsOpportunity()
    {
        // Evaluate Free Gift Time
								if (freeGiftOnFirstGameOverState==0)
					{
						// A pending first-game-over gift becomes due at once, because Time.time is
						// never below -1.
						nextGiftTime = -1; // run game and die: you'll start with "free coins are available" directly
						}

        // With a connection, the video offer shows when the ad helper reports a bonus candidate,
        // and the gift pivot shows when the gift time has passed; without one, both are hidden.
        if (clSubMain.VerifyInternetNoPopup())
        {
			if (pVideoRewardTouchComponent == null)
			{
				Debug.Log("!err VIDEO_NULL "+this, this);
				}
					else
					{
				if (clHeyZap_X.isGiveBonusCandidate())
				{
					ShowFreeCoinsVideoAd();

				}
				else
				{
					HideFreeCoinsVideoAd();
				}
				
				}

            if (Time.time >= nextGiftTime)
            {
                pGiftPivot.SetActive(true);
                willActivateFreeGift = true;
            }
            else
            {
                if (pGiftPivot != null)
                {
                    pGiftPivot.SetActive(false);
                }

            }


        }
        else
        {
            HideFreeCoinsVideoAd();
            pGiftPivot.SetActive(false);
        }
        
        if (clSubMain.VerifyInternetNoPopup())
        {
            if (clHeyZap_X.isGiveBonusCandidate())
            {
                ShowFreeCoinsVideoAd();
            }
            else
            {
                HideFreeCoinsVideoAd();
                
            }
        }
        else
        {
            HideFreeCoinsVideoAd();
        }
    }

    /// <summary>
    /// The unlock offer needs a purchasable product and at least 100 tokens. While the offer is
    /// active in the hierarchy, its texts and meshes turn grey when the balance is below
    /// cBALL_25_COST and white otherwise; the meshes fade over 0.1 s through iTween.
    /// </summary>
    void EvaluateCanUnlockCharacter()
    {
        if (clGameRefs.pProfileManager.mGetProductsAvailableForPurchase())
        {
            if (clGameRefs.pProfileManager.mGetShopTokens() >= cFREE_GIFT_FIRST_REWARD_HARDCODED_AMMOUNT)
            {
                willActivateUnlockRandomBall = true;
                pUnlockRandomPivot.SetActive(true);
            }
            else
            {
                pUnlockRandomPivot.SetActive(false);
            }
            if (clGameRefs.pProfileManager.mGetShopTokens() < clProfileManager.cBALL_25_COST)
            {
                if (pUnlockRandomPivot.activeInHierarchy)
                {
                    TextMesh[] allTextMesh = pUnlockRandomPivot.GetComponentsInChildren<TextMesh>();
                    for(int i=0; i < allTextMesh.Length; i++)
                    {
                        allTextMesh[i].color = colorUnlockDisabled;
                    }

                    MeshRenderer[] allMesh = pUnlockRandomPivot.GetComponentsInChildren<MeshRenderer>();
                    for (int i = 0; i < allMesh.Length; i++)
                    {
                        iTween.ColorTo(allMesh[i].gameObject, new Color(154f / 255f, 154f / 255f, 154f / 255f), 0.1f);
                    }
                }
            }
            else // Enable for sure
            {
                if (pUnlockRandomPivot.activeInHierarchy)
                {
                    TextMesh[] allTextMesh = pUnlockRandomPivot.GetComponentsInChildren<TextMesh>();
                    for (int i = 0; i < allTextMesh.Length; i++)
                    {
                        allTextMesh[i].color = Color.white;
                    }

                    MeshRenderer[] allMesh = pUnlockRandomPivot.GetComponentsInChildren<MeshRenderer>();
                    for (int i = 0; i < allMesh.Length; i++)
                    {
                        iTween.ColorTo(allMesh[i].gameObject, Color.white, 0.1f);
                    }
                }
            }
        }
        else
        {
            pUnlockRandomPivot.SetActive(false);
        }
    }

    /// <summary>
    /// Showing the video offer also sets the flag that lets Update enable its touch input.
    /// </summary>
    void ShowFreeCoinsVideoAd()
    {
        freeCoinsButtonIsActive = true;
        pFreeCoinsPivot.SetActive(true);
        willActivateVideoReward = true;
    }
    void HideFreeCoinsVideoAd()
    {
        freeCoinsButtonIsActive = false;
        pFreeCoinsPivot.SetActive(false);
    }


    /// <summary>
    /// Only requests the ad; the tokens are paid when NTF_VIDEO_REWARD_COMPLETE arrives.
    /// </summary>
    public void NTF_FREE_COINS_BTN()
    {
        clGameRefs.pAdManager.mShowVideoReward();
    }
    public void KillIncentivisedPopup()
    {
        clGameRefs.pMenuManager.pScript.pPopupManager.RequestDismissPopUp(popupIncentivised_ID);
    }

    /// <summary>
    /// Pays a fixed 50 tokens and saves. The popup gets an empty notification name, so it sends no
    /// callback, which is why the unlock offer is checked again here directly.
    /// </summary>
    public void NTF_VIDEO_REWARD_COMPLETE()
    {
        int freeAmmount = cVIDEO_REWARD_STAR_AMOUNT;

        clPopupEarnedStars.rewardAmount = freeAmmount;
        clGameRefs.pMenuManager.pScript.pPopupManager.RequestPopupOK(7, clLocStrings.cLST_POPUP_TITLE_CONGRATULATIONS[clGameData.pLocalization.pLanguageIdx],
            clLocStrings.cLST_POPUP_MSG_YOU_EARNED[clGameData.pLocalization.pLanguageIdx], clLocStrings.cLST_POPUP_BTN_OK[clGameData.pLocalization.pLanguageIdx], string.Empty, true);

        clGameRefs.pProfileManager.mAddShopTokens(freeAmmount);
        clGameRefs.pProfileManager.mSaveData();
        pDataValues[DV_TOTAL_STARS].text = clGameRefs.pProfileManager.mGetShopTokens().ToString();
        UpdatePlayerCurrency();
        EvaluateCanUnlockCharacter();

    }
    /// <summary>
    /// Dismisses the incentivised popup only for an id of 1 or more; the default 0 returns early.
    /// </summary>
    public void NTF_VIDEO_REWARD_SHOWN()
    {
        if (popupIncentivised_ID < 1)
        {
            return;
        }

        KillIncentivisedPopup();
    }
    //----

    public void DisableButtons()
    {
        // Disables only buttonsToActivateArray; the gift and video touch components keep their
        // state.
        for(int i=0; i < buttonsToActivateArray.Length; i++)
        {
            buttonsToActivateArray[i].SetInputEnabled(false);
        }
    }
    /// <summary>
    /// Input is disabled and the count-up finished before the menu is cleared and the game manager
    /// moves to the main menu.
    /// </summary>
    public void NTF_GO_MENU_BTN()
    {
    	DisableButtons();
        CutTheCrap();
        clGameRefs.pMenuManager.pScript.RequestClearMenu();

        clGameRefs.pGameManager.mEventGameOverBtMainMenu();
    }

    public void NTF_GO_SHOP_BTN()
    {
        clGameRefs.pGameManager.mEventBtShop();
    }

    /// <summary>
    /// Unlike the menu path, this leaves the buttons enabled while the menu clears.
    /// </summary>
    public void NTF_TRY_AGAIN_BTN()
    {
        CutTheCrap();
        clGameRefs.pMenuManager.pScript.RequestClearMenu();
        clGameRefs.pGameManager.mEventGameOverBtPlayAgain();
    }

    public void NTF_GAME_CENTER()
    {
        CutTheCrap();
        clGameCenterWrapper.pInstance.mShowLeaderboard();
    }

    public void NTF_FACEBOOK_RANT()
    {
    }

    public void FinishScreenShareCapture()
    {
    }
    public void NTF_GAMEOVER_SHARE_GRAB_COMPLETED()
    {
    }
    /// <summary>
    /// The message uses the text on screen for the level score, so a share during the count-up
    /// sends the partial value shown at that moment.
    /// </summary>
    public void NTF_EXECUTE_SHARE()
    {
this.shareFrame.gameObject.SetActive(false);

        string appName = Application.productName;
        string shareMsg = "Hi! I've scored "+pDataValues[DV_LEVEL_SCORE].text+" on "+appName+"! I'll be the best bounce ball ever! You should try it!";
        clAndroidTools.mShareMessage(appName, shareMsg);
    }

    /// <summary>
    /// Without a connection, the helper shows a no-internet popup and nothing else happens.
    /// </summary>
    public void NTF_FACE_LIKE()
    {
		if (!clSubMain.VerifyInternetWithFeedbackPopup())
		{
			return;
		}
        clAndroidTools.mCallFacebook();
    }

    //====================================
    public void NTF_UNLOCK_BTN()
    {
        UnlockRandomBall();
    }

    public void NTF_GIFT_BTN()
    {
        ExecuteGift();
    }

    public void NTF_BTN_RATE_APP()
    {
        clSubMain.ExecuteRateApp();
    }
    public void NTF_BTN_STATS()
    {
    }
    public void NTF_REEVALUATE_CHAR_UNLOCK()
    {
        EvaluateCanUnlockCharacter();
    }
    //---

    protected void mFireParticle(string aParticle, Vector3 aPosition, Transform theParent)
    {
        if (aParticle.Length > 0)
        {
            string particlePath = "Particles/PAR_" + aParticle;
            GameObject particleObject = (GameObject)GameObject.Instantiate(Resources.Load(particlePath));

            if (particleObject != null)
            {
                particleObject.name = aParticle;
                particleObject.transform.parent = theParent;
                particleObject.transform.localPosition = aPosition;
            }
        }
    }

}
