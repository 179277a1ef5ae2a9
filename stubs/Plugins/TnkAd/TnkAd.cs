// Stand-in for the Tnk offerwall and quit-ad SDK: calls back the TnkAd.EventHandler on the object whose name it was given.
// The point balance starts at 0; offers are completed outside the game, so only a test sets Plugin.Balance.
using UnityEngine;

namespace TnkAd
{
	public class EventHandler : MonoBehaviour
	{
		public virtual void onReturnQueryPoint(int point) { }
		public virtual void onReturnPurchaseItem(long curPoint, long seqId) { }
		public virtual void onReturnQueryPublishState(int state) { }
		public virtual void onClose(int type) { }
		public virtual void onFailure(int errCode) { }
		public virtual void onLoad() { }
		public virtual void onShow() { }
	}

	public class Plugin
	{
		public static Plugin Instance = new Plugin();

		// Test hook: the player's offerwall points.
		public static int Balance;

		static long lastSeqId;
		string interstitialHandler;
		bool visible;

		public void setUserName(string userName)
		{
		}

		public void prepareInterstitialAd(string logicName, string handlerName)
		{
			interstitialHandler = handlerName;
			// Reports onLoad at once and never onFailure; the Tnk SDK loads over the network and
			// calls onFailure when no ad arrives.
			EventHandler handler = Find(handlerName);
			if (handler != null)
				handler.onLoad();
		}

		public void showInterstitialAd(string logicName)
		{
			visible = true;
			EventHandler handler = Find(interstitialHandler);
			if (handler != null)
				handler.onShow();
		}

		public bool isInterstitialAdVisible()
		{
			return visible;
		}

		public void onBackPressed()
		{
			if (!visible)
				return;
			visible = false;
			EventHandler handler = Find(interstitialHandler);
			if (handler != null)
				handler.onClose(0);
		}

		public void popupAdList(string title, string handlerName)
		{
			System.Console.WriteLine("TnkAd offerwall: " + title);
		}

		public void queryPoint(string handlerName)
		{
			EventHandler handler = Find(handlerName);
			if (handler != null)
				handler.onReturnQueryPoint(Balance);
		}

		public void purchaseItem(int points, string itemName, string handlerName)
		{
			long seqId = 0;
			if (points <= Balance)
			{
				Balance -= points;
				seqId = ++lastSeqId;
			}
			EventHandler handler = Find(handlerName);
			if (handler != null)
				handler.onReturnPurchaseItem(Balance, seqId);
		}

		static EventHandler Find(string name)
		{
			GameObject obj = name != null ? GameObject.Find(name) : null;
			return obj != null ? obj.GetComponent<EventHandler>() : null;
		}

		internal static void Reset()
		{
			Instance = new Plugin();
			Balance = 0;
			lastSeqId = 0;
		}
	}
}
