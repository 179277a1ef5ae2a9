// Stand-in for Google Mobile Ads (AdMob): a loaded ad is ready; Show raises what a watched-and-closed ad raises;
// banners remember whether they are shown and print it. Only a test sets RewardBasedVideoAd.WatchToEnd to false,
// for a video the player closes before its end (no reward).
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top,
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(), MediumRectangle = new AdSize(), IABBanner = new AdSize(),
			Leaderboard = new AdSize(), SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	public class Reward : EventArgs
	{
	}

	public class BannerView
	{
		readonly string adUnitId;
		readonly AdPosition position;
		bool shown;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.position = position;
		}

		public void LoadAd(AdRequest request)
		{
			Show();
		}

		public void Show()
		{
			SetShown(true);
		}

		public void Hide()
		{
			SetShown(false);
		}

		public void Destroy()
		{
			SetShown(false);
		}

		void SetShown(bool value)
		{
			if (shown != value)
				Console.WriteLine("AdMob banner " + adUnitId + " (" + position + ") " + (value ? "shown" : "hidden"));
			shown = value;
		}
	}

	public class InterstitialAd
	{
		bool loaded;

		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		/// <summary>
		/// The ad unit ID is ignored in this stub.
		/// </summary>
		public InterstitialAd(string adUnitId)
		{
		}

		/// <summary>
		/// The ad is marked loaded at once, with no event; the AdMob plugin loads over the network
		/// and may raise OnAdFailedToLoad, which nothing here raises.
		/// </summary>
		public void LoadAd(AdRequest request)
		{
			loaded = true;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (!loaded)
				return;
			loaded = false;
			if (OnAdOpening != null)
				OnAdOpening(this, EventArgs.Empty);
			if (OnAdClosed != null)
				OnAdClosed(this, EventArgs.Empty);
		}

		public void Destroy()
		{
			loaded = false;
		}
	}

	public class RewardBasedVideoAd
	{
		static RewardBasedVideoAd instance;
		bool loaded;

		public static bool WatchToEnd = true;

		public static RewardBasedVideoAd Instance
		{
			get
			{
				if (instance == null)
					instance = new RewardBasedVideoAd();
				return instance;
			}
		}

		internal static void Reset()
		{
			instance = null;
			WatchToEnd = true;
		}

		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			loaded = true;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Show()
		{
			if (!loaded)
				return;
			loaded = false;
			if (WatchToEnd && OnAdRewarded != null)
				OnAdRewarded(this, new Reward());
			if (OnAdClosed != null)
				OnAdClosed(this, EventArgs.Empty);
		}
	}
}
