using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
#if Gunstar_OneStore || Gunstar_Playstore
public class MyUnityADs : AdsInfo
{
	public string zoneID;

	public MyUnityADs()
	{
		isRewarded = true;
	}

	public override void Init(bool isTest, bool isMediation = false)
	{
		if (!Advertisement.isSupported)
			return;
		if (!Advertisement.isInitialized)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
				Advertisement.Initialize(iosKey, false);
			else
				Advertisement.Initialize(androidKey, false);
		}
	}

	public override bool IsInitialize()
	{
		return Advertisement.isInitialized;
	}

	public override bool IsAvailable()
	{
		if (Advertisement.isSupported)
			return Advertisement.isInitialized && Advertisement.IsReady(zoneID);
		return false;
	}

	public override void Show(System.Action<ResultCode> resultCallback)
	{
		if(Application.isEditor)
		{
			if (resultCallback != null)
				resultCallback(ResultCode.Error);
			return;
		}
		callback = resultCallback;
		StartCoroutine("ShowProcess");
	}

	IEnumerator ShowProcess()
	{
		if (!Advertisement.isInitialized)
		{
			if (Application.platform == RuntimePlatform.IPhonePlayer)
				Advertisement.Initialize(iosKey, false);
			else
				Advertisement.Initialize(androidKey, false);
		}

		float limitTime = Time.realtimeSinceStartup + 5f;
		while (!Advertisement.IsReady(zoneID) && Time.realtimeSinceStartup < limitTime)
		{
			yield return null;
		}

		if (Advertisement.IsReady(zoneID))
		{
			Advertisement.Show(zoneID, new ShowOptions()
			{
				resultCallback = result =>
				{
					if(result == ShowResult.Finished)
					{
						if (callback != null)
							callback(ResultCode.Success);
					}
					else
					{
						if(callback != null)
							callback(ResultCode.Failed);
					}
				}
			});
		}
		else
		{
			if(callback != null)
				callback(ResultCode.Failed);
		}
	}
}
#endif
