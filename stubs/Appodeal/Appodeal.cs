// Stand-in for the Appodeal ads SDK (AppodealAds.Unity.Api.Appodeal and the listener interfaces
// of AppodealAds.Unity.Common). Caching loads an ad on a later frame (it fails when the device is
// not connected) and calls the loaded or failed callback; showing prints the ad and calls shown;
// the viewer closes an interstitial, or watches a rewarded video to its end, on a later frame.
// Auto-cache (on by default) caches the initialized types at initialize and after each view.
using UnityEngine.StandIn;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Common
{
	public interface IInterstitialAdListener
	{
		void onInterstitialLoaded(bool isPrecache);
		void onInterstitialFailedToLoad();
		void onInterstitialShown();
		void onInterstitialClosed();
	}

	public interface IBannerAdListener
	{
		void onBannerLoaded(bool isPrecache);
		void onBannerFailedToLoad();
		void onBannerShown();
	}

	public interface IRewardedVideoAdListener
	{
		void onRewardedVideoLoaded();
		void onRewardedVideoFailedToLoad();
		void onRewardedVideoShown();
		void onRewardedVideoFinished(int amount, string name);
		void onRewardedVideoClosed(bool finished);
	}
}

namespace AppodealAds.Unity.Api
{
	public class Appodeal
	{
		public const int INTERSTITIAL = 3;
		public const int BANNER = 4;
		public const int BANNER_BOTTOM = 8;
		public const int BANNER_TOP = 16;
		public const int REWARDED_VIDEO = 128;
		const int cBANNERS = BANNER | BANNER_BOTTOM | BANNER_TOP;

		static int sInitialized, sNoAutoCache, sLoaded;   // ad type bits; a banner counts as BANNER
		static bool sBannerShown;
		static IInterstitialAdListener sInterstitial;
		static IBannerAdListener sBanner;
		static IRewardedVideoAdListener sVideo;

		internal static void Reset()
		{
			sInitialized = sNoAutoCache = sLoaded = 0;
			sBannerShown = false;
			sInterstitial = null;
			sBanner = null;
			sVideo = null;
		}

		static int Kinds(int aTypes)
		{
			int lKinds = aTypes & (INTERSTITIAL | REWARDED_VIDEO);
			if ((aTypes & cBANNERS) != 0) lKinds |= BANNER;
			return lKinds;
		}

		static string Name(int aKind)
		{
			return aKind == BANNER ? "banner" : aKind == REWARDED_VIDEO ? "rewarded video" : "interstitial";
		}

		/// <summary>
		/// The appKey is ignored here, while the real SDK uses it to identify the app.
		/// </summary>
		public static void initialize(string appKey, int adTypes)
		{
			sInitialized |= Kinds(adTypes);
			Player.Print("Appodeal: initialized");
			cache(sInitialized & ~sNoAutoCache);
		}

		public static void setAutoCache(int adTypes, bool autoCache)
		{
			if (autoCache) sNoAutoCache &= ~Kinds(adTypes);
			else sNoAutoCache |= Kinds(adTypes);
		}

		/// <summary>
		/// These bodies are empty, so the permission checks, banner animation and resume handling
		/// of the real SDK do not happen here.
		/// </summary>
		public static void disableLocationPermissionCheck() { }
		public static void disableWriteExternalStoragePermissionCheck() { }
		public static void setBannerAnimation(bool value) { }
		public static void onResume() { }
		public static void setInterstitialCallbacks(IInterstitialAdListener listener) { sInterstitial = listener; }
		public static void setBannerCallbacks(IBannerAdListener listener) { sBanner = listener; }
		public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) { sVideo = listener; }

		public static void cache(int adTypes)
		{
			foreach (int lKind in new int[] { INTERSTITIAL, BANNER, REWARDED_VIDEO })
			{
				if ((Kinds(adTypes) & lKind) == 0) continue;
				Player.Later(() =>
				{
					if (!Device.Connected)
					{
						Player.Print("Appodeal: " + Name(lKind) + " failed to load (no connection)");
						if (lKind == INTERSTITIAL && sInterstitial != null) sInterstitial.onInterstitialFailedToLoad();
						if (lKind == BANNER && sBanner != null) sBanner.onBannerFailedToLoad();
						if (lKind == REWARDED_VIDEO && sVideo != null) sVideo.onRewardedVideoFailedToLoad();
						return;
					}
					sLoaded |= lKind;
					Player.Print("Appodeal: " + Name(lKind) + " loaded");
					if (lKind == INTERSTITIAL && sInterstitial != null) sInterstitial.onInterstitialLoaded(false);
					if (lKind == BANNER && sBanner != null) sBanner.onBannerLoaded(false);
					if (lKind == REWARDED_VIDEO && sVideo != null) sVideo.onRewardedVideoLoaded();
				});
			}
		}

		public static bool isLoaded(int adTypes)
		{
			return (sLoaded & Kinds(adTypes)) != 0;
		}

		public static bool show(int adTypes)
		{
			int lKinds = Kinds(adTypes);
			if ((lKinds & BANNER) != 0)
			{
				if (!sBannerShown)
				{
					sBannerShown = true;
					Player.Print("Appodeal: banner shown at the " + ((adTypes & BANNER_TOP) != 0 ? "top" : "bottom"));
					if (sBanner != null) sBanner.onBannerShown();
				}
				return true;
			}
			int lKind = lKinds & sLoaded & (INTERSTITIAL | REWARDED_VIDEO);
			if (lKind == 0) return false;
			lKind = (lKind & INTERSTITIAL) != 0 ? INTERSTITIAL : REWARDED_VIDEO;
			sLoaded &= ~lKind;
			Player.Print("Appodeal: " + Name(lKind) + " shown");
			if (lKind == INTERSTITIAL)
			{
				if (sInterstitial != null) sInterstitial.onInterstitialShown();
				Player.Later(() =>
				{
					Player.Print("Appodeal: interstitial closed");
					if (sInterstitial != null) sInterstitial.onInterstitialClosed();
					cache(INTERSTITIAL & sInitialized & ~sNoAutoCache);
				});
			}
			else
			{
				if (sVideo != null) sVideo.onRewardedVideoShown();
				Player.Later(() =>
				{
					Player.Print("Appodeal: rewarded video finished and closed");
					// The reward amount is always 0 here, while the real SDK reports the amount
					// set up for the placement.
					if (sVideo != null) sVideo.onRewardedVideoFinished(0, "");
					if (sVideo != null) sVideo.onRewardedVideoClosed(true);
					cache(REWARDED_VIDEO & sInitialized & ~sNoAutoCache);
				});
			}
			return true;
		}

		public static void hide(int adTypes)
		{
			if ((Kinds(adTypes) & BANNER) == 0 || !sBannerShown) return;
			sBannerShown = false;
			Player.Print("Appodeal: banner hidden");
		}

		/// <summary>
		/// Only prints a line; no test screen is opened.
		/// </summary>
		public static void showTestScreen()
		{
			Player.Print("Appodeal: test screen shown");
		}
	}
}
