using GalberioLibs;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

#if Gunstar_OneStore || Gunstar_Playstore

#if UNITY_ANDROID || UNITY_IOS
using GoogleMobileAds.Api;
#endif
using GalberioInMobi;
using System;
using UnityEngine.Advertisements;

public class AdsManager : TnkAd.EventHandler
{
	public List<AdsInfo> Videos;
	public List<AdsInfo> Interstitials;

	public bool isVideoMediation = true;
	public bool isInterstitialMediation = false;

	public ModalPanelDetails offerwallDetail;
	private int tnkPoint;
	private bool isTnkLoad = false;

	public bool isTest = false;

	private int videoIndex = -1;
	private int interstitialIndex = -1;

	public static System.Action<string> appLovinListener;

	#region Singleton
	static AdsManager instance = null;
	public static AdsManager Instance
	{
		get
		{
			return instance;
		}
	}

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			Destroy(gameObject);
			return;
		}

		DontDestroyOnLoad(gameObject);
	}
	#endregion

	#region Unity Event Method

	private void Start()
	{
		Init();
	}

	private void Init()
	{
		if (!Util.CheckNetwork())
			return;

		if(Videos != null)
		{
			foreach (var item in Videos)
			{
				item.Init(isTest, isVideoMediation);
			}
		}

		if (Interstitials != null)
		{
			foreach (var item in Interstitials)
			{
				item.Init(isTest, isInterstitialMediation);
			}
		}

		AppLovin.SetUnityAdListener(gameObject.name);

		TnkAd.Plugin.Instance.setUserName("tnkUser");
		TnkAd.Plugin.Instance.prepareInterstitialAd("EXIT_GAME", gameObject.name);
	}

	#endregion

	#region Public Method

	public void ShowVideo()
	{
		StartCoroutine(ShowADsAsync((int)AdsInfo.AdType.Video, null));
	}

	public void ShowVideo(System.Action<bool> callback)
	{
		if (Videos != null)
		{
			StartCoroutine(ShowADsAsync((int)AdsInfo.AdType.Video, callback));
		}
		else
		{
			if (callback != null)
				callback(false);
		}
	}

	public void ShowVideoWithIndex(int index, System.Action<bool> callback = null)
	{
		if (Videos.Count <= index)
		{
			if (callback != null)
				callback(false);
			return;
		}

		Videos[index].Show((result) => 
		{
			if (callback != null)
				callback(result == AdsInfo.ResultCode.Success);
		});
	}

	public void ShowInterstitial()
	{
		StartCoroutine(ShowADsAsync((int)AdsInfo.AdType.Interstitial, null));
	}

	public void ShowInterstitial(System.Action<bool> callback)
	{
		if (GameManager.Instance.IsNoADs == false && Interstitials != null)
		{
			StartCoroutine(ShowADsAsync((int)AdsInfo.AdType.Interstitial, callback));
		}
		else
		{
			if (callback != null)
				callback(false);
		}
	}

	public void ShowInterstitialWithIndex(int index, System.Action<bool> callback = null)
	{
		if (Interstitials.Count <= index)
		{
			if (callback != null)
				callback(false);
			return;
		}

		Interstitials[index].Show((result) =>
		{
			if (callback != null)
				callback(result == AdsInfo.ResultCode.Success);
		});
	}

	public void ShowOfferwall()
	{
		TnkAd.Plugin.Instance.popupAdList("Get free golds!", gameObject.name);
	}

	public bool ShowQuit()
	{
		if(isTnkLoad)
		{
			TnkAd.Plugin.Instance.showInterstitialAd("EXIT_GAME");
			return true;
		}
		else
			TnkAd.Plugin.Instance.prepareInterstitialAd("EXIT_GAME", gameObject.name);

		return false;
	}

	public void QueryPoints()
	{
		TnkAd.Plugin.Instance.queryPoint(gameObject.name);
	}

	#endregion

	#region Data Load Method

	IEnumerator ShowADsAsync(int adsType, System.Action<bool> callback)
	{
		if(Application.isEditor || !Util.CheckNetwork())
		{
			if (callback != null)
				callback(false);
			yield break;
		}

		bool isSuccess = false;
		bool isMediation = false;
		List<AdsInfo> adsList = null;

		int startIdx = -1;
		if (adsType == (int)AdsInfo.AdType.Video)
		{
			adsList = Videos;
			isMediation = isVideoMediation;

			if(Videos.Count > 0)
				startIdx = ++videoIndex % Videos.Count;

			videoIndex = startIdx;
		}
		else if (adsType == (int)AdsInfo.AdType.Interstitial)
		{
			adsList = Interstitials;
			isMediation = isInterstitialMediation;

			if(Interstitials.Count > 0)
				startIdx = ++interstitialIndex % Interstitials.Count;

			interstitialIndex = startIdx;
		}

		if (isMediation && adsList.Count > 0)
		{
			if (adsList[0].IsAvailable())
			{
				bool isResult = false;
				adsList[0].Show((result) => 
				{
					isSuccess = result == AdsInfo.ResultCode.Success;
					isResult = true;
				});

				while (!isResult)
					yield return null;

				if (isSuccess)
				{
					Debug.Log("AD Mob Video -> Success");

					if (callback != null)
						callback(isSuccess);
					yield break;
				}
			}
			else
				isSuccess = false;
		}

		if (startIdx >= 0 && adsList.Count > 0)
		{
			for (int i = startIdx; i < adsList.Count + startIdx; ++i)
			{
				isSuccess = false;
				Debug.Log($"{((adsType == (int)AdsInfo.AdType.Video) ? "Video" : "Interstitial")} AD Show -> Try index : {i % adsList.Count}");
				if (adsList[i % adsList.Count] != null && adsList[i % adsList.Count].IsAvailable())
				{
					bool isResult = false;
					adsList[i % adsList.Count].Show((result) =>
					{
						isSuccess = result == AdsInfo.ResultCode.Success;
						isResult = true;
					});

					while (!isResult)
						yield return null;

					if (isSuccess)
						break;
				}
			}

			if (!isSuccess)
				Debug.Log("ad is not enough.");
			else
				Debug.Log("Ads shown.");
		}

		if (callback != null)
			callback(isSuccess);
	}

	#endregion

	#region Unity Offerwall

	public override void onReturnQueryPoint(int point)
	{
		Debug.Log("##### onReturnQueryPoint " + point);

		tnkPoint = point;

		if (tnkPoint > 0)
		{
			//포인트 있을경우 포인트 리셋
			TnkAd.Plugin.Instance.purchaseItem(tnkPoint, "Exchange_Gold", gameObject.name);
		}
	}

	public override void onReturnPurchaseItem(long curPoint, long seqId)
	{
		if (seqId > 0)
		{
			int spendPoint = tnkPoint;
			ModalPanel modal = ModalPanel.Instance();
			if(modal != null)
			{
                offerwallDetail.button1Details.action = () => 
				{
					GameManager.Instance.AddCoin(spendPoint);
				};
				modal.NewChoice(offerwallDetail, null, spendPoint);
            }
            else
				GameManager.Instance.AddCoin(spendPoint);

			tnkPoint = (int)curPoint;
        }
		
		Debug.Log("##### onReturnPurchaseItem point = " + curPoint);
		Debug.Log("##### onReturnPurchaseItem seqId = " + seqId);
	}

	public override void onReturnQueryPublishState(int state)
	{
		Debug.Log("##### onReturnQueryPublishState " + state);
	}

	#endregion

	#region Unity Quit

	public override void onClose(int type)
	{
		Debug.Log("##### TnkAd.Listener onClose " + type);
		isTnkLoad = false;

		if(type == 2)
		{
			//나가기 팝업에서 종료하기를 누른 경우
#if UNITY_EDITOR
			UnityEditor.EditorApplication.isPlaying = false;
#else
			Application.Quit();
#endif
		}
		else
		{
			TnkAd.Plugin.Instance.prepareInterstitialAd("EXIT_GAME", gameObject.name);
		}
	}

	public override void onFailure(int errCode)
	{
		Debug.Log("##### TnkAd.Listener onFailure " + errCode);
	}

	public override void onLoad()
	{
		Debug.Log("##### TnkAd.Listener onLoad ");
		isTnkLoad = true;
	}

	public override void onShow()
	{
		Debug.Log("##### TnkAd.Listener onShow ");
	}

	#endregion

	#region Unity MonoBehaviour

	void onAppLovinEventReceived(string value)
	{
		if (appLovinListener != null)
		{
			appLovinListener(value);
			return;
		}

		Debug.Log(value);
	}

	#endregion
}
#endif
