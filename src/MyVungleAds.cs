using GalberioLibs;
using UnityEngine;

#if Gunstar_OneStore || Gunstar_Playstore
public class MyVungleADs : AdsInfo
{
	private bool isInit;
	private bool isMediation = false;

	public MyVungleADs()
	{
		isRewarded = true;
	}

	public override void Init(bool isTest, bool bMediation = false)
	{
		isMediation = bMediation;
		Vungle.init(androidKey, iosKey, string.Empty);
		if (!isInit && !isMediation)
		{
			//Add delegate or callback
#if UNITY_ANDROID
			Vungle.onAdStartedEvent += HandleonAdStartedEvent;
			Vungle.onAdFinishedEvent += HandleonAdEndedEvent;
#endif
        }
        isInit = true;
	}

    private void OnDestroy()
    {
		if (!isMediation)
		{
			Vungle.onAdStartedEvent -= HandleonAdStartedEvent;
			Vungle.onAdFinishedEvent -= HandleonAdEndedEvent;
		}
	}

    public override bool IsAvailable()
	{
		return !isMediation && Vungle.isAdvertAvailable();
	}

	public override void Show(System.Action<ResultCode> resultCallback)
	{
		callback = null;

		if(Application.isEditor)
		{
			if (resultCallback != null)
				resultCallback(ResultCode.Error);
			return;
		}


		if (IsAvailable())
		{
			callback = resultCallback;
#if UNITY_ANDROID
			Vungle.playAd(false, string.Empty, 6);
#endif
		}
		else
		{
			//Let user know that Ad content is not ready
			if (resultCallback != null)
				resultCallback(ResultCode.Failed);
		}
	}

    void HandleonAdEndedEvent(AdFinishedEventArgs args)
    {
		if (args.IsCompletedView)
		{
			//The user has successfully viewed the ad and should be rewarded
			if (callback != null)
				callback(ResultCode.Success);
		}
		else
		{
			//Ad incomplete, no reward for user
			if (callback != null)
				callback(ResultCode.Cancel);
		}
	}

    void HandleonAdStartedEvent()
    {
		
	}
}
#endif
