/*
 * Drives the in-app purchase manager's purchase and restore calls on the running game and reads
 * each outcome from the result codes its callback appends to a list, from the waiting popup and
 * from the logged store and banner messages. A product counts as paid only once the test marks it
 * so, and lasting effects are checked after Game.Restart. Crash plays one run into a hazard and
 * through Try Again, so a test can count game overs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The store as the shop calls it: clIAPManager's purchase and restore on the running game, answered
// by the Sdkbox stand-in (unpaid unless the test marks a product paid).
public class StoreTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so each test starts with an empty list; results
    /// are appended in the order the callbacks arrive.
    /// </summary>
    readonly List<int> pResults = new List<int>();

    static bool WaitingPopupShown()
    {
        // Checks the popup's title and message against the language-0 entries of the localized
        // strings, so a popup with any other text does not count.
        GameObject lPopup = Game.Find("PopupWaiting");
        return lPopup != null
            && lPopup.transform.Find("Title").GetComponent<TextMesh>().text == clLocStrings.cLST_POPUP_TITLE_PLEASE_WAIT[0]
            && lPopup.transform.Find("Message").GetComponent<TextMesh>().text == clLocStrings.cLST_POPUP_MSG_CONNECTING_TO_THE_STORE[0];
    }

    static void Wait(System.Func<bool> aDone)
    {
        // Polls for at most 900 frames and stops as soon as the condition holds; the final assert
        // evaluates the condition once more and fails the test on a timeout.
        for (int i = 0; i < 900 && !aDone(); i++)
        {
            Player.Frame();
        }
        Assert.True(aDone());
    }

    // The running player hits a rock placed where he is; returns when Try Again has started the next run.
    static void Crash()
    {
        Wait(() => clGameData.pGame.pRunning && clGameData.pPlayer.pPosition.z != 0);
        clGameRefs.pAssetManager.mCreateAsset(clGameDefs.cGAME_ELEMENT_HAZARD, 0);
        clGameRefs.pAssetManager.mSetAssetDefaults(clGameDefs.cGAME_ELEMENT_HAZARD, 0, Game.Find("Player").transform.position);
        // Waits for submenu 2, where Try Again is found, then taps it on each polled frame until
        // the menu closes to index -1.
        Wait(() => clGameRefs.pMenuManager.pScript.activeSubMenuIndex == 2);
        Wait(() => Player.Tap("TryAgain") && clGameRefs.pMenuManager.pScript.activeSubMenuIndex == -1);
    }

    [Fact]
    public void AnUnpaidPurchaseFailsOnceWithTheWaitingPopupShownAndDismissed()
    {
        Game.Boot();

        clGameRefs.pIAPManager.mPurchaseProduct(clIAPManager.cPRODUCT_NOADS, pResults.Add);
        // The popup is not there right after the call, but it is one frame later.
        Assert.Null(Game.Find("PopupWaiting"));
        Player.Frame();
        Assert.True(WaitingPopupShown());
        Player.Frames(60);

        Assert.True(Game.Logged("Sdkbox IAP: purchase noads failed (not paid)"));
        Assert.Equal(new[] { clIAPManager.cRESULT_FAILED }, pResults);
        Assert.Null(Game.Find("PopupWaiting"));
        // A failed purchase must not hide the banner, and after a restart the banner is shown
        // again.
        Assert.False(Game.Logged("Appodeal: banner hidden"));
        Game.Restart();
        Assert.True(Game.Logged("Appodeal: banner shown at the bottom"));
        Game.NoErrors();
    }

    [Fact]
    public void APaidNoAdsPurchaseRemovesTheAdsForGood()
    {
        Game.Boot();
        Sdkbox.IAP.MarkPaid(clIAPManager.cPRODUCT_NOADS);

        clGameRefs.pIAPManager.mPurchaseProduct(clIAPManager.cPRODUCT_NOADS, pResults.Add);
        Player.Frames(60);
        Assert.Equal(new[] { clIAPManager.cRESULT_OK }, pResults);
        Assert.True(Game.Logged("Appodeal: banner hidden"));
        Assert.Null(Game.Find("PopupWaiting"));

        // The restart forgets the paid mark: only the saved profile keeps the ads off. The third
        // game over would show an interstitial.
        Game.Restart();
        Assert.False(Game.Logged("Appodeal: banner shown at the bottom"));
        Game.Tap("Play");
        for (int i = 0; i < 3; i++)
        {
            Crash();
        }
        Assert.DoesNotContain(Player.Log, l => l.StartsWith("Appodeal: interstitial"));
        Game.NoErrors();
    }

    [Fact]
    public void ARestoreSucceedsOnlyWithAPaidProductRestored()
    {
        Game.Boot();

        clGameRefs.pIAPManager.mRestoreTransactions(pResults.Add);
        Player.Frame();
        Assert.True(WaitingPopupShown());
        Player.Frames(60);
        Assert.Equal(new[] { clIAPManager.cRESULT_FAILED }, pResults);
        Assert.Null(Game.Find("PopupWaiting"));
        Assert.False(Game.Logged("Appodeal: banner hidden"));

        // Once the product is marked paid, the same call reports success and hides the banner;
        // each call appends exactly one result.
        Sdkbox.IAP.MarkPaid(clIAPManager.cPRODUCT_NOADS);
        clGameRefs.pIAPManager.mRestoreTransactions(pResults.Add);
        Player.Frames(60);
        Assert.Equal(new[] { clIAPManager.cRESULT_FAILED, clIAPManager.cRESULT_OK }, pResults);
        Assert.True(Game.Logged("Appodeal: banner hidden"));

        // Offline nothing comes back: the success of the last restore is not carried over.
        Device.Connected = false;
        clGameRefs.pIAPManager.mRestoreTransactions(pResults.Add);
        Player.Frames(60);
        Assert.Equal(new[] { clIAPManager.cRESULT_FAILED, clIAPManager.cRESULT_OK, clIAPManager.cRESULT_FAILED }, pResults);
        Game.NoErrors();
    }

    [Fact]
    public void TheBackKeyAbandonsTheWaitAsAFailure()
    {
        Game.Boot();
        Sdkbox.IAP.MarkPaid(clIAPManager.cPRODUCT_NOADS);

        clGameRefs.pIAPManager.mPurchaseProduct(clIAPManager.cPRODUCT_NOADS, pResults.Add);
        Player.Frame();
        Assert.True(WaitingPopupShown());
        // The back key ends the wait at once: the failure is appended on the next frame and the
        // popup is gone one frame after that.
        Player.Key("Escape");
        Player.Frame();
        Assert.Equal(new[] { clIAPManager.cRESULT_FAILED }, pResults);
        Player.Frame();
        Assert.Null(Game.Find("PopupWaiting"));

        // The store's later answer reaches no caller, but the payment still removes the ads.
        Player.Frames(60);
        Assert.True(Game.Logged("Sdkbox IAP: purchase noads paid"));
        Assert.Equal(new[] { clIAPManager.cRESULT_FAILED }, pResults);
        Assert.True(Game.Logged("Appodeal: banner hidden"));
        Game.NoErrors();
    }

    [Fact]
    public void AnEmptyProductStartsNothing()
    {
        Game.Boot();

        // Both the empty string and null are refused before anything reaches the store: no popup,
        // no callback and no purchase line in the log.
        clGameRefs.pIAPManager.mPurchaseProduct("", pResults.Add);
        clGameRefs.pIAPManager.mPurchaseProduct(null, pResults.Add);
        Player.Frame();
        Assert.Null(Game.Find("PopupWaiting"));
        Player.Frames(60);

        Assert.Empty(pResults);
        Assert.DoesNotContain(Player.Log, l => l.StartsWith("Sdkbox IAP: purchase"));
        Game.NoErrors();
    }
}
