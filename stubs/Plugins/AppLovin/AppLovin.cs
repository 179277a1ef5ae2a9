// Stand-in for the AppLovin SDK: a preloaded ad is ready; showing it sends the listener object
// SendMessage("onAppLovinEventReceived", "HIDDENINTER" or "HIDDENREWARDED") as the closed ad does.
using UnityEngine;

public static class AppLovin
{
	static string listenerName;
	static bool interstitialReady;
	static bool rewardedReady;

	public static void SetUnityAdListener(string objectName)
	{
		listenerName = objectName;
	}

	public static void SetVerboseLoggingOn(string verbose)
	{
	}

	/// <summary>
	/// This does nothing in this stub, whereas the AppLovin plugin initializes the SDK; ads here
	/// are ready without it.
	/// </summary>
	public static void InitializeSdk()
	{
	}

	public static void PreloadInterstitial()
	{
		interstitialReady = true;
	}

	public static void LoadRewardedInterstitial()
	{
		rewardedReady = true;
	}

	public static bool HasPreloadedInterstitial()
	{
		return interstitialReady;
	}

	public static bool IsIncentInterstitialReady()
	{
		return rewardedReady;
	}

	public static void ShowInterstitial()
	{
		if (interstitialReady)
		{
			interstitialReady = false;
			Send("HIDDENINTER");
		}
	}

	public static void ShowRewardedInterstitial()
	{
		if (rewardedReady)
		{
			rewardedReady = false;
			Send("HIDDENREWARDED");
		}
	}

	static void Send(string message)
	{
		GameObject listener = listenerName != null ? GameObject.Find(listenerName) : null;
		if (listener != null)
			listener.SendMessage("onAppLovinEventReceived", message);
	}

	internal static void Reset()
	{
		listenerName = null;
		interstitialReady = false;
		rewardedReady = false;
	}
}
