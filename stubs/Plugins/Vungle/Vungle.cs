// Stand-in for the Vungle SDK: after init an ad is available; playAd raises onAdStartedEvent, then
// onAdFinishedEvent with a completed view.
using System;

public class AdFinishedEventArgs : EventArgs
{
	public bool IsCompletedView { get; set; }
}

public static class Vungle
{
	static bool available;

	public static event Action onAdStartedEvent;
	public static event Action<AdFinishedEventArgs> onAdFinishedEvent;

	public static void init(string androidAppId, string iosAppId, string windowsAppId)
	{
		available = true;
	}

	public static bool isAdvertAvailable()
	{
		return available;
	}

	public static void playAd(bool incentivized, string user, int orientation)
	{
		if (!available)
			return;
		if (onAdStartedEvent != null)
			onAdStartedEvent();
		if (onAdFinishedEvent != null)
			onAdFinishedEvent(new AdFinishedEventArgs { IsCompletedView = true });
	}

	internal static void Reset()
	{
		available = false;
		onAdStartedEvent = null;
		onAdFinishedEvent = null;
	}
}
