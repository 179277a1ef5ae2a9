using GalberioLibs;
using UnityEngine;

#if Gunstar_OneStore || Gunstar_Playstore

#if UNITY_ANDROID || UNITY_IOS
using GoogleMobileAds.Api;
#endif
using UnityEngine.UI;

public class AdsRandomBanner : MonoBehaviour
{
	public MyBannerADs commonBanner;
	public MyBannerADs pauseBanner;
	public MyBannerADs quitBanner;

	#region Singleton
	static AdsRandomBanner instance = null;
	public static AdsRandomBanner Instance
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

		if (commonBanner != null)
			commonBanner.Init();
		if (pauseBanner != null)
			pauseBanner.Init();
		if (quitBanner != null)
			quitBanner.Init();
	}
	#endregion

	private void Start()
	{
		if (GameManager.Instance != null && GameManager.Instance.iapManager != null)
			GameManager.Instance.iapManager.completeIAPCallback += NoADs;
	}

	private void OnDestroy()
	{
		if (commonBanner != null)
			commonBanner.Dealloc();

		if (pauseBanner != null)
			pauseBanner.Dealloc();

		if (quitBanner != null)
			quitBanner.Dealloc();

		if (GameManager.Instance != null && GameManager.Instance.iapManager != null)
			GameManager.Instance.iapManager.completeIAPCallback -= NoADs;
	}

	public void ShowBanner()
	{
		if (commonBanner != null)
			commonBanner.Show();
	}

	public void HideBanner()
	{
		if (commonBanner != null)
			commonBanner.Hide();
	}

	public void ShowPauseBanner(int selectIndex = 0)
	{
		if (pauseBanner != null)
			pauseBanner.Show(selectIndex);
	}

	public void HidePauseBanner(int selectIndex = 0)
	{
		if (pauseBanner != null)
			pauseBanner.Hide();
	}

	public void ShowQuitBanner(int selectIndex = 0)
	{
		if (quitBanner != null)
			quitBanner.Show(selectIndex);
	}

	public void HideQuitBanner(int selectIndex = 0)
	{
		if (quitBanner != null)
			quitBanner.Hide();
	}

	public void NoADs(string productID)
	{
		if (productID == GameManager.Instance.NoADsSKU.getSKU())
		{
			HideBanner();
			HidePauseBanner();
			HideQuitBanner();
		}
	}
}

[System.Serializable]
public class MyBannerADs
{
	public MyAdMobBanner adMob;

	public void Init()
	{
		if (adMob != null)
			adMob.Init(false);
	}

	public void Show(int selectIndex = 0)
	{
		if (Application.isEditor)
			return;

		if (GameManager.Instance.IsNoADs)
			return;

		if (adMob != null)
			adMob.Show();
	}

	public void Hide()
	{
		if (Application.isEditor)
			return;

		if (adMob != null)
			adMob.Hide();
	}

	public void Dealloc()
	{

	}
}
#endif
