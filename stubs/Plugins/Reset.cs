// Not an SDK: puts every SDK stand-in back to its initial state (for the host and tests, after StandIn.Reset()).
public static class Plugins
{
	public static void Reset()
	{
		GooglePlayGames.PlayGamesPlatform.Reset();
		GoogleMobileAds.Api.RewardBasedVideoAd.Reset();
		UnityEngine.Advertisements.Advertisement.Reset();
		AppLovin.Reset();
		Vungle.Reset();
		GalberioInMobi.InMobiAndroidManager.Reset();
		GalberioInMobi.InMobiAndroid.Reset();
		TnkAd.Plugin.Reset();
		GoogleIABManager.Reset();
		GoogleIAB.Reset();
		Everyplay.Reset();
		GoogleAnalyticsV4.Reset();
	}
}
