// Stand-in for the device the outside code runs on: its connectivity and locale, read by the
// Android side (AndroidTools), the ads, the store and sign-in. Reset() puts every outside
// stand-in (device, ads, store paid marks, sign-in, leaderboard scores, tweens) back to defaults.
namespace UnityEngine.StandIn
{
	public static class Device
	{
		public static bool Connected = true;
		public static string Language = "en";
		public static string Country = "US";

		public static void Reset()
		{
			Connected = true;
			Language = "en";
			Country = "US";
			AndroidJava.Reset();
			AppodealAds.Unity.Api.Appodeal.Reset();
			Sdkbox.IAP.Reset();
			GooglePlayGames.PlayGamesPlatform.Reset();
			global::iTween.Reset();
		}
	}
}
