/*
 * Wraps the Appodeal SDK for banners, interstitials and rewarded videos, and reports ad events to
 * the rest of the game. Start initializes the SDK and registers this component as the listener for
 * all three ad types, so the SDK calls the on* methods below as ads load, show and close.
 * Interstitials are requested on a count: every call to mAvaliate adds one, and the third call
 * caches an interstitial that the game can then show with mShowInterstitial. Rewarded video
 * results reach the game as clNotificationCenter notifications, and closing an interstitial opens
 * the game results.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

public class clAdManager : MonoBehaviour, IInterstitialAdListener, IBannerAdListener, IRewardedVideoAdListener
{
    /// <summary>
    /// Tracks how far the current rewarded video got. Only Finished, set by
    /// onRewardedVideoFinished, leads to the completion notification when the video closes.
    /// </summary>
    private enum enVideoRewardStatus
    {
        Null,
        Shown,
        Closed,
        Finished,
    }
    /// <summary>
    /// Per-type counters. mAvaliate uses the interstitial count to decide when to request the next
    /// interstitial.
    /// </summary>
    public struct stCounter
    {
        public int pBanner;
        public int pInterstitial;
        public int pVideoReward;
    }
    public struct stRequest
    {
        public bool pBanner;
        public bool pInterstitial;
        public bool pVideoReward;
    }
    /// <summary>
    /// Showing either full-screen ad type resets the interstitial and reward counts through
    /// mResetCounters.
    /// </summary>
    private stCounter pCounter;
    private enVideoRewardStatus pVideoRewardStatus;
    public stRequest pRequest;
    private bool cENABLED = true;
    private int  cREQUEST_COUNT_BANNER = 1;
    private int  cREQUEST_COUNT_INTER = 3;
	private int  cREQUEST_COUNT_VIDEO_REWARD = 2;
    //
    // PRIVATE
    //
    private void mResetCounters()
	{
        // Also runs after a rewarded video, so watching one restarts the three-call wait before
        // the next interstitial is requested.
        pCounter.pInterstitial = 0;
        pCounter.pVideoReward = 0;
    }
	/// <summary>
	/// Returns true, meaning skip ads, in this order: on Android with no connection (the plugin
	/// call runs first), outside a mobile player (the editor included), when cENABLED is false, or
	/// when the player profile has ads turned off.
	/// </summary>
	private bool mNoAds()
	{
		//status
		if(Application.platform==RuntimePlatform.Android)
		if(!clAndroidTools.mIsConnected())
		{
			return true;
		}	
		if(!clAuxFunctions.mIsMobile())				return true;
		if(!cENABLED)								return true;
		if(clGameRefs.pProfileManager.mGetNoAds())	return true;
		return false;
	}
    //
    // PUBLIC
    //

    //BANNER
    public bool mIsBannerLoaded()
    {
        return Appodeal.isLoaded(Appodeal.BANNER);
    }
    public void mShowBanner()
    {
        if(mNoAds())return;
        Appodeal.show(Appodeal.BANNER_BOTTOM);
    }
    public void mHideBanner()
    {
        Appodeal.hide(Appodeal.BANNER);
    }

    //REWARD
    public void mRequestVideoReward() 
	{
        pRequest.pVideoReward = true;
        Appodeal.cache(Appodeal.REWARDED_VIDEO);
    }
    public bool mIsVideoRewardLoaded() 
	{
        return Appodeal.isLoaded(Appodeal.REWARDED_VIDEO);
    }
    public void mShowVideoReward() 
	{
        // Shows the video only if the SDK has one cached. Otherwise the call does nothing and the
        // request flag stays set.
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO)) 
		{
            mResetCounters();
            pRequest.pVideoReward = false;
            Appodeal.show(Appodeal.REWARDED_VIDEO);
        }
    }

    //INTERSTITIAL
    public void mRequestInterstitial() 
	{
        // Autocache for interstitials is turned off in Start, so this call is the only place an
        // interstitial gets loaded.
        if (mNoAds())return;
        Appodeal.cache(Appodeal.INTERSTITIAL);
    }
    public bool mIsInterstitialLoaded() 
	{
        if (mNoAds())return false;
        return Appodeal.isLoaded(Appodeal.INTERSTITIAL);
    }
    public void mShowInterstitial() 
	{
        if (mNoAds())return;
        if (Appodeal.isLoaded(Appodeal.INTERSTITIAL)) 
		{
            // Restarts the mAvaliate count, so three more calls must come before the next request.
            mResetCounters();
            pRequest.pInterstitial = false;
            Appodeal.show(Appodeal.INTERSTITIAL);
        }
    }

    //TEST
    public void mShowTestScreen() 
	{
        Appodeal.showTestScreen();
    }

    //SCENE EVENT
    public void mAvaliate() 
	{
        // Every call clears both request flags and adds one to the count. For example, calls one
        // and two only count, and call three resets the count to 0 and caches an interstitial. If
        // mNoAds is true at that point, the count keeps growing, and the first later call with ads
        // allowed triggers the request.
        pRequest.pInterstitial = false;
        pRequest.pVideoReward = false;
        pCounter.pInterstitial += 1;
        if (pCounter.pInterstitial >= cREQUEST_COUNT_INTER)
		if (!mNoAds())
		{
            pCounter.pInterstitial = 0;
            pRequest.pInterstitial = true;
            mRequestInterstitial();
        }
    }
    //
    // MONO
    //
    void Start ()
    {
        if (!cENABLED)return;
        string lAppKey = "YOUR_APPODEAL_APP_KEY";
        // Must run before initialize so the SDK does not cache interstitials on its own.
        Appodeal.setAutoCache(Appodeal.INTERSTITIAL, false);
        Appodeal.disableLocationPermissionCheck();
        Appodeal.disableWriteExternalStoragePermissionCheck();
        Appodeal.initialize(lAppKey, Appodeal.INTERSTITIAL | Appodeal.BANNER | Appodeal.REWARDED_VIDEO);
        Appodeal.setBannerAnimation(false);
        // Listeners are registered after initialize. The SDK then calls back into the on* methods
        // of this component.
        Appodeal.setBannerCallbacks(this);
        Appodeal.setInterstitialCallbacks(this);
        Appodeal.setRewardedVideoCallbacks(this);
    }
    void OnApplicationFocus(bool hasFocus) 
    {
        // Tells the SDK the app is back in the foreground whenever focus returns.
        if (hasFocus) 
            Appodeal.onResume();
    }

    //INTERSTITIAL
    public void onInterstitialLoaded(bool isPrecache) 
    {
        MonoBehaviour.print("Interstitial loaded");
    }
    public void onInterstitialFailedToLoad() 
    {
        MonoBehaviour.print("Interstitial failed");
        // A failed load clears the request so the game does not wait for this interstitial.
        pRequest.pInterstitial = false;
    }
    public void onInterstitialShown() 
    {
        MonoBehaviour.print("Interstitial opened");
    }
    public void onInterstitialClosed() 
    {
        MonoBehaviour.print("Interstitial closed");
        // The game results open only after the interstitial is dismissed.
        clGameRefs.pGameManager.mShowGameResults();
    }
    public void onInterstitialClicked() 
    {
        MonoBehaviour.print("Interstitial clicked");
    }

    //VIDEOREWARD
	public void onRewardedVideoLoaded()
	{
        MonoBehaviour.print("Video rewarded loaded");
        clNotificationCenter.PostNotification(this,"NTF_VIDEO_REWARD_LOADED");
	}
	public void onRewardedVideoFailedToLoad()
	{
        MonoBehaviour.print("Video rewarded failed");
        clNotificationCenter.PostNotification(this,"NTF_VIDEO_REWARD_FAILED");
        pRequest.pVideoReward = false;
	}
	public void onRewardedVideoShown()    
	{
        MonoBehaviour.print("Video rewarded shown");
        // Marks the video as playing so a later close can tell whether it reached Finished.
        pVideoRewardStatus = enVideoRewardStatus.Shown;
        clNotificationCenter.PostNotification(this,"NTF_VIDEO_REWARD_SHOWN");
	}
    public void onRewardedVideoClosed(bool finished)
    {
        MonoBehaviour.print("Video rewarded closed [Finished]: "+finished);
        // Posts INCOMPLETE when the SDK flag says unfinished and no finish callback has arrived.
        // COMPLETE depends only on the status set by onRewardedVideoFinished, not on the finished
        // argument. So if finished is true but that callback never came, neither notification is
        // posted.
        if(!finished)if(pVideoRewardStatus!=enVideoRewardStatus.Finished)
        {
            MonoBehaviour.print("NTF_VIDEO_REWARD_INCOMPLETE");
            clNotificationCenter.PostNotification(this,"NTF_VIDEO_REWARD_INCOMPLETE");
        }
        if(pVideoRewardStatus==enVideoRewardStatus.Finished)
        {
            MonoBehaviour.print("NTF_VIDEO_REWARD_COMPLETE");
            clNotificationCenter.PostNotification(this,"NTF_VIDEO_REWARD_COMPLETE");
        }
        // Leaves the status as Closed until the next video is shown or finished.
        pVideoRewardStatus = enVideoRewardStatus.Closed;
    }
    public void onRewardedVideoFinished(int amount, string name)
    {
        MonoBehaviour.print("Video rewarded finished: "+amount+" "+name);
        // This must arrive before onRewardedVideoClosed for the reward to count as complete.
        pVideoRewardStatus = enVideoRewardStatus.Finished;
    }

    //BANNER
	public void onBannerLoaded(bool precache) 
	{
	}
	public void onBannerFailedToLoad()
	{
	}
	public void onBannerShown()
	{
	}
	public void onBannerClicked()
	{
	}
}
