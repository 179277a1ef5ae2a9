using GalberioInMobi;
using GalberioLibs;
using UnityEngine;
#if Gunstar_OneStore || Gunstar_Playstore
public class MyInMobiInterstitialADs : AdsInfo
{
	private bool isInit = false;

	public override void Init(bool isTest, bool isMediation = false)
	{
		InMobiAndroidManager.onInterstitialLoadedEvent += LoadedEventHandler;
		InMobiAndroidManager.onInterstitialFailedEvent += FailedEventHandler;
		InMobiAndroidManager.onShowInterstitialScreenEvent += ShowEventHandler;
		InMobiAndroidManager.onDismissInterstitialScreenEvent += DismissEventHandler;

		InMobiAndroid.setLogLevel(InMobiLogLevel.DEBUG);

		// Use InMobi initialising
		InMobiAndroid.init(this.androidKey, null);
		//load..
		InMobiAndroid.loadInterstitial(this.androidKey);

		isInit = true;
	}

    private void OnDestroy()
    {
		InMobiAndroidManager.onInterstitialLoadedEvent -= LoadedEventHandler;
		InMobiAndroidManager.onInterstitialFailedEvent -= FailedEventHandler;
		InMobiAndroidManager.onShowInterstitialScreenEvent -= ShowEventHandler;
		InMobiAndroidManager.onDismissInterstitialScreenEvent -= DismissEventHandler;
	}

    public override bool IsInitialize()
	{
		return isInit;
	}

	public override bool IsAvailable()
	{
		return isInit && InMobiAndroid.getInterstitialState().ToUpper() == "READY";
	}

	public override void Show(System.Action<ResultCode> resultCallback)
	{
		if (!IsAvailable())
		{
			InMobiAndroid.loadInterstitial(this.androidKey);

			if (resultCallback != null)
				resultCallback(ResultCode.Failed);
			return;
		}

		callback = resultCallback;
		
		// Use InMobi showing Interstitial
		InMobiAndroid.showInterstitial();
	}

	public void LoadedEventHandler()
	{
		Debug.Log("onInterstitialLoadedEvent");
	}

	public void FailedEventHandler(IMErrorCode error)
	{
		Debug.Log("onInterstitialFailedEvent: " + error);
	}

	public void ShowEventHandler()
	{
		Debug.Log("onShowInterstitialScreenEvent");
	}

	public void DismissEventHandler()
	{
		Debug.Log("onDismissInterstitialScreenEvent");
		InMobiAndroid.loadInterstitial(androidKey);

		if (callback != null)
			callback(ResultCode.Success);
	}
}
#endif
