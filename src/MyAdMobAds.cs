using GalberioLibs;
using UnityEngine;

#if UNITY_ANDROID || UNITY_IOS
using GoogleMobileAds.Api;
#endif
#if Gunstar_OneStore || Gunstar_Playstore
public class MyAdMobBanner : MonoBehaviour
{
	public string androidUnitID;
	public string iosUnitID;

	#region AdMob
	public enum eAdMobSize
    {
		Banner,
		MediumRectangle,
		IABBanner,
		Leaderboard,
		SmartBanner,
	}
	public eAdMobSize bannerType;
	public AdPosition adPosition;
	private GoogleMobileAds.Api.AdSize adSize;
	private BannerView bannerView;
	#endregion

	private string adUnitId = string.Empty;

	public void Init(bool isTest)
    {
		if (Application.platform == RuntimePlatform.IPhonePlayer)
			adUnitId = iosUnitID;
		else if (Application.platform == RuntimePlatform.Android)
			adUnitId = androidUnitID;
		else
			adUnitId = "unexpected_platform";
		switch (bannerType)
		{
			case eAdMobSize.Banner:
				adSize = AdSize.Banner;
				break;
			case eAdMobSize.MediumRectangle:
				adSize = AdSize.MediumRectangle;
				break;
			case eAdMobSize.IABBanner:
				adSize = AdSize.IABBanner;
				break;
			case eAdMobSize.Leaderboard:
				adSize = AdSize.Leaderboard;
				break;
			case eAdMobSize.SmartBanner:
				adSize = AdSize.SmartBanner;
				break;
			default:
				adSize = AdSize.Banner;
				break;
		}
		bannerView = new BannerView(adUnitId, adSize, adPosition);

		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
		Hide();
	}

	private void OnDestroy()
	{
		bannerView.Destroy();
	}

	public void Show()
	{
		bannerView.Show();
	}

	public void Hide()
	{
		bannerView.Hide();
	}
}

public class MyAdMobInterstitial : AdsInfo
{
	private InterstitialAd interstitial;
	private string adUnitId = string.Empty;

	public override void Init(bool isTest, bool isMediation = false)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
			adUnitId = iosKey;
		else if (Application.platform == RuntimePlatform.Android)
			adUnitId = androidKey;
		else
			adUnitId = "unexpected_platform";

		// Initialize an InterstitialAd.
		interstitial = new InterstitialAd(adUnitId);

		// Called when an ad is shown.
		interstitial.OnAdOpening += HandleAdOpened;
		// Called when the ad is closed.
		interstitial.OnAdClosed += HandleAdClosed;
		// Called when an ad request has failed.
		interstitial.OnAdFailedToLoad += HandleAdFailedToLoad;
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder().Build();
		// Load the interstitial with the request.
		interstitial.LoadAd(request);
	}

	private void OnDestroy()
	{
		if (interstitial != null)
        {
			// Called when an ad is shown.
			interstitial.OnAdOpening -= HandleAdOpened;
			// Called when the ad is closed.
			interstitial.OnAdClosed -= HandleAdClosed;
			// Called when an ad request has failed.
			interstitial.OnAdFailedToLoad -= HandleAdFailedToLoad;

			interstitial.Destroy();
		}
    }

	public override bool IsInitialize()
	{
		return interstitial != null;
	}

	public override bool IsAvailable()
	{
		if (interstitial == null)
			return false;

		return interstitial.IsLoaded();
	}

	public override void Show(System.Action<ResultCode> resultCallback)
	{
		if (!interstitial.IsLoaded())
		{
			if (resultCallback != null)
				resultCallback(ResultCode.Failed);

			return;
		}

		callback = resultCallback;
		interstitial.Show();
	}

	#region Interstitial callback handlers

	private void HandleAdOpened(object sender, System.EventArgs e)
	{

	}

	private void HandleAdClosed(object sender, System.EventArgs e)
	{
		if (interstitial == (InterstitialAd)sender)
		{
			if (callback != null)
				callback(ResultCode.Success);
			callback = null;

			OnDestroy();
			Init(false, false);
		}
	}

	private void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
	{
		if (interstitial == (InterstitialAd)sender)
		{
			if (callback != null)
				callback(ResultCode.Failed);
		}
	}

	#endregion
}

public class MyAdMobRewardedVideo : AdsInfo
{
	private RewardBasedVideoAd rewardedVideo;
	private AdRequest request;
	private string adUnitId = string.Empty;
	private bool isReward;

	public enum ErrorCode
	{
		ERROR_CODE_INTERNAL_ERROR = 0,
		ERROR_CODE_INVALID_REQUEST = 1,
		ERROR_CODE_NETWORK_ERROR = 2,
		ERROR_CODE_NO_FILL = 3,
	}

	public override void Init(bool isTest, bool isMediation = false)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
			adUnitId = iosKey;
		else if (Application.platform == RuntimePlatform.Android)
			adUnitId = androidKey;
		else
			adUnitId = "unexpected_platform";

		rewardedVideo = RewardBasedVideoAd.Instance;
		// Create an empty ad request.
		request = new AdRequest.Builder().Build();

		// Listen the events.
		rewardedVideo.OnAdRewarded += HandleOnAdRewarded;
		rewardedVideo.OnAdClosed += HandleOnAdClosed;
		RewardedVideoLoad();
	}

	private void OnDestroy()
	{
		if (rewardedVideo != null)
		{
			rewardedVideo.OnAdRewarded -= HandleOnAdRewarded;
			rewardedVideo.OnAdClosed -= HandleOnAdClosed;
		}
	}

	public override bool IsInitialize()
	{
		return rewardedVideo != null;
	}

	public override bool IsAvailable()
	{
		if (rewardedVideo == null)
			return false;
		return rewardedVideo.IsLoaded();
	}

	public override void Show(System.Action<ResultCode> resultCallback)
	{
		if (rewardedVideo.IsLoaded())
		{
			callback = resultCallback;
			isReward = false;
			rewardedVideo.Show();
		}
		else
		{
			if (resultCallback != null)
				resultCallback(ResultCode.Failed);
			RewardedVideoLoad();
		}
	}

	private void RewardedVideoLoad()
	{
		rewardedVideo.LoadAd(request, adUnitId);
	}

	#region RewardBasedVideoAd callback handlers
        
	private void HandleOnAdRewarded(object sender, Reward e)
	{
		Debug.Log("Rewarded : " + e.ToString());
		isReward = true;
	}

	private void HandleOnAdClosed(object sender, System.EventArgs e)
	{
		Debug.Log("ADs Closed");
		if (callback != null)
		{
			ResultCode result = isReward ? ResultCode.Success : ResultCode.Cancel;
			Debug.Log("Callback -> " + result);
			callback(result);
		}
		RewardedVideoLoad();
	}
	#endregion
}
#endif
