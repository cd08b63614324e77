/*
 * Static helpers that reach Android through Unity's JNI bridge: a native plugin class for
 * connectivity, locale, product and leaderboard values, and plain Android intents for sharing.
 * Each plugin call builds fresh AndroidJavaClass proxies and, where the plugin needs it, passes
 * the current activity taken from UnityPlayer. Outside Android most helpers return a fallback
 * (false, an empty string or a message string) instead of calling Java.
 */
using UnityEngine;
using System;
using System.IO;

public class clAndroidTools : MonoBehaviour
{
	//these functions assume Application.platform == RuntimePlatform.Android
	public static int mGetSDKLevel()
	{
		// Reads Build.VERSION.SDK_INT through raw JNI. Unlike the other helpers, it has no
		// platform check.
		IntPtr lClass = AndroidJNI.FindClass("android.os.Build$VERSION");
		IntPtr lFieldID = AndroidJNI.GetStaticFieldID(lClass, "SDK_INT", "I");
		int lSDKVersion = AndroidJNI.GetStaticIntField(lClass, lFieldID);
		return lSDKVersion;
	}

	/// <summary>
	/// Asks the plugin with the current activity as context. Any non-Android platform gets false,
	/// which makes mNoAds treat the device as offline only on Android because it checks the
	/// platform first.
	/// </summary>
	public static bool mIsConnected() // Only works when on the Android Platform
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass lPluginClass = new AndroidJavaClass ("com.cyvivel.unityandroidtools.AndroidTools");
			AndroidJavaClass lPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject lActivity = lPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			return lPluginClass.CallStatic<bool>("mIsConnected",lActivity);
		}
		return false;
	}

	public static string mGetAndroidLocaleLanguageCode() // Only works when on the Android Platform
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass lPluginClass = new AndroidJavaClass ("com.cyvivel.unityandroidtools.AndroidTools");
			return lPluginClass.CallStatic<string> ("mGetLocaleLanguageCode");
		}
		// The fallback is a readable message, not a locale code, so callers comparing against
		// language codes will simply find no match.
		return "Not on Android Platform when requesting locale";
	}

	public static string mGetAndroidLocaleCountryCode() // Only works when on the Android Platform
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass lPluginClass = new AndroidJavaClass ("com.cyvivel.unityandroidtools.AndroidTools");
			return lPluginClass.CallStatic<string> ("mGetLocaleCountryCode");
		}
		return "Not on Android Platform when requesting locale";
	}

	public static string mGetProductSKU(string theSku) // Only works when on the Android Platform
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass lPluginClass = new AndroidJavaClass("com.cyvivel.unityandroidtools.AndroidTools");
			return  lPluginClass.CallStatic<string>("mGetProductSKU" , theSku);
		}
		// Off Android the SKU is an empty string rather than the passed-in value.
		return string.Empty;
	}

	public static string mGetAppPublicKey() // Only works when on the Android Platform
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass lPluginClass = new AndroidJavaClass("com.cyvivel.unityandroidtools.AndroidTools");

			return  lPluginClass.CallStatic<string>("mGetAppPublicKey");
		}
		return string.Empty;
	}

	public static string mGetGoogleLeaderboardID() //Only works when on the Android Platform
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass lPluginClass = new AndroidJavaClass("com.cyvivel.unityandroidtools.AndroidTools");

			return  lPluginClass.CallStatic<string>("mGetGoogleLeaderboardID");
		}
		return string.Empty;
	}

	public static void mCallFacebook() // Only works when on the Android Platform
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass lPluginClass = new AndroidJavaClass("com.cyvivel.unityandroidtools.AndroidTools");
			AndroidJavaClass lPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject lActivity = lPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			// Passes the current activity so the plugin can start its own activity from it.
			lPluginClass.CallStatic("mCallFacebookCalvora", lActivity);
		}
	}
	public static void mCallTelbetorInterstitiel()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass lPluginClass = new AndroidJavaClass("com.cyvivel.unityandroidtools.AndroidTools");
			AndroidJavaClass lPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject lActivity = lPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			lPluginClass.CallStatic("mCreateTelbetorInterstitiel", lActivity);
		}
	}
	
	// Share Screenshot
	// Requires a Texture2D, message and subject as arguments. Will save a picture locally to the persistent Data store of the app, as well as launch external activity
	// to share immediately.
    public static void ShareScreenshot(Texture2D screenTexture, string messageTxt, string subjectTxt) 
	{
        // Encodes the texture to PNG and saves it on every platform, editor included. Only the
        // sharing step below is skipped in the editor.
        byte[] lData = screenTexture.EncodeToPNG();
        // The file name has one-second resolution, so two shares in the same second write to the
        // same file.
        string lDestination = Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
        File.WriteAllBytes(lDestination, lData);

        // Only perform sharing if we're not running in the editor
        if (!Application.isEditor) 
		{
            // Builds an ACTION_SEND intent. putExtra and setType return the intent, hence the
            // Call<AndroidJavaObject> form.
            AndroidJavaClass lIntentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject lIntentObject = new AndroidJavaObject("android.content.Intent");
            lIntentObject.Call<AndroidJavaObject>("setAction", lIntentClass.GetStatic<string>("ACTION_SEND"));

            AndroidJavaClass lUriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject lUriObject = lUriClass.CallStatic<AndroidJavaObject>("parse", "file://" + lDestination);
            lIntentObject.Call<AndroidJavaObject>("putExtra", lIntentClass.GetStatic<string>("EXTRA_STREAM"), lUriObject);
            lIntentObject.Call<AndroidJavaObject>("putExtra", lIntentClass.GetStatic<string>("EXTRA_TEXT"), messageTxt);
            lIntentObject.Call<AndroidJavaObject>("putExtra", lIntentClass.GetStatic<string>("EXTRA_SUBJECT"), subjectTxt);
            lIntentObject.Call<AndroidJavaObject>("setType", "image/png");

            //call the activity object
            AndroidJavaClass lPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
            AndroidJavaObject lActivity = lPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            // Hands the intent straight to the current activity, which picks the receiving app.
            lActivity.Call("startActivity", lIntentObject);
        }
    }

	// Share Message
	// Launches an external activity to share a text message with a subject.
	public static void mShareMessage(string aSubject, string aMessage) // Only works when on the Android Platform
	{
		// The same ACTION_SEND flow as ShareScreenshot, but with text/plain and no attachment or
		// file write.
		if(Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass lIntentClass = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject lIntentObject = new AndroidJavaObject("android.content.Intent");
			lIntentObject.Call<AndroidJavaObject>("setAction", lIntentClass.GetStatic<string>("ACTION_SEND"));
			lIntentObject.Call<AndroidJavaObject>("putExtra", lIntentClass.GetStatic<string>("EXTRA_SUBJECT"), aSubject);
			lIntentObject.Call<AndroidJavaObject>("putExtra", lIntentClass.GetStatic<string>("EXTRA_TEXT"), aMessage);
			lIntentObject.Call<AndroidJavaObject>("setType", "text/plain");

			AndroidJavaClass lPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject lActivity = lPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			// Starts the share activity from the current Unity activity.
			lActivity.Call("startActivity", lIntentObject);
		}
	}
}
