// Stand-in for the InMobi interstitial wrapper: a loaded interstitial is "READY"; showing it raises
// onShowInterstitialScreenEvent, then onDismissInterstitialScreenEvent.
using System;

namespace GalberioInMobi
{
	public enum InMobiLogLevel
	{
		DEBUG = 1,
	}

	public enum IMErrorCode
	{
	}

	public static class InMobiAndroidManager
	{
		public static event Action onInterstitialLoadedEvent;
		public static event Action<IMErrorCode> onInterstitialFailedEvent;
		public static event Action onShowInterstitialScreenEvent;
		public static event Action onDismissInterstitialScreenEvent;

		internal static void Loaded()
		{
			if (onInterstitialLoadedEvent != null)
				onInterstitialLoadedEvent();
		}

		internal static void ShownAndDismissed()
		{
			if (onShowInterstitialScreenEvent != null)
				onShowInterstitialScreenEvent();
			if (onDismissInterstitialScreenEvent != null)
				onDismissInterstitialScreenEvent();
		}

		internal static void Reset()
		{
			onInterstitialLoadedEvent = null;
			onInterstitialFailedEvent = null;
			onShowInterstitialScreenEvent = null;
			onDismissInterstitialScreenEvent = null;
		}
	}

	public static class InMobiAndroid
	{
		static string state = "INIT";

		public static void setLogLevel(InMobiLogLevel level)
		{
		}

		public static void init(string appId, string location)
		{
		}

		public static void loadInterstitial(string placementId)
		{
			// Loads at once and never raises onInterstitialFailedEvent; the InMobi SDK loads over
			// the network and may fail.
			state = "READY";
			InMobiAndroidManager.Loaded();
		}

		public static string getInterstitialState()
		{
			return state;
		}

		public static void showInterstitial()
		{
			if (state != "READY")
				return;
			state = "INIT";
			InMobiAndroidManager.ShownAndDismissed();
		}

		internal static void Reset()
		{
			state = "INIT";
		}
	}
}
