using GalberioLibs;
using UnityEngine;
#if Gunstar_OneStore || Gunstar_Playstore
public class MyAppLovinADs : AdsInfo
{
	private bool isMediation = false;

	public MyAppLovinADs()
	{
		isRewarded = true;
	}

	public override void Init(bool isTest, bool bMediation = false)
	{
		if (Application.isEditor)
			return;

		isMediation = bMediation;
		if (!isMediation)
		{
			AdsManager.appLovinListener+=AppLovinListener;
		}

		AppLovin.SetVerboseLoggingOn("true");
		AppLovin.InitializeSdk();

		if (!isMediation)
		{
			if (!isRewarded)
				AppLovin.PreloadInterstitial();
			else
				AppLovin.LoadRewardedInterstitial();
		}
    }

    private void OnDestroy()
	{
		if (!isMediation)
		{
			AdsManager.appLovinListener -= AppLovinListener;
		}
	}

	public override bool IsAvailable()
	{
		if (Application.isEditor)
			return false;

		if (!isMediation)
		{
			if (!isRewarded)
				return AppLovin.HasPreloadedInterstitial();
			else
				return AppLovin.IsIncentInterstitialReady();
		}

		return false;
	}

	public override void Show(System.Action<ResultCode> resultCallback)
	{
		if (IsAvailable())
		{
			callback = resultCallback;
			if (!isRewarded)
				AppLovin.ShowInterstitial();
			else
				AppLovin.ShowRewardedInterstitial();
		}
		else
		{
			if (resultCallback != null)
				resultCallback(ResultCode.Failed);

			if (!isRewarded)
				AppLovin.PreloadInterstitial();
			else
				AppLovin.LoadRewardedInterstitial();
        }
	}

	private void AppLovinListener(string result)
	{
		if (!isRewarded)
		{
			if (result.Contains("HIDDENINTER"))
			{
				if (callback != null)
					callback(ResultCode.Success);

				AppLovin.PreloadInterstitial();
			}
		}
		else
		{
			if (result.Contains("HIDDENREWARDED"))
			{
				if (callback != null)
					callback(ResultCode.Success);

				AppLovin.LoadRewardedInterstitial();
			}
		}
		Debug.Log(result);
	}
}
#endif
