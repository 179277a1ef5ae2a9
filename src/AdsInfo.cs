using UnityEngine;

/// <summary>
/// One ad network's video or interstitial, as AdsManager lists them. The base has no ad to show:
/// it is never available and answers Failed.
/// </summary>
public class AdsInfo : MonoBehaviour
{
	public enum AdType
	{
		Video,
		Interstitial,
	}

	public enum ResultCode
	{
		Success,
		Failed,
		Error,
		Cancel,
	}

	public string androidKey;
	public string iosKey;
	public bool isRewarded;

	protected System.Action<ResultCode> callback;

	public virtual void Init(bool isTest, bool isMediation = false)
	{
	}

	public virtual bool IsInitialize()
	{
		return true;
	}

	public virtual bool IsAvailable()
	{
		return false;
	}

	public virtual void Show(System.Action<ResultCode> resultCallback)
	{
		if (resultCallback != null)
			resultCallback(ResultCode.Failed);
	}
}
