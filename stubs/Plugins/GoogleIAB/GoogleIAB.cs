// Stand-in for Google Play in-app billing: it answers unpaid. The player owns nothing unless a test's own call
// GoogleIAB.AddPurchase added a purchase; consuming an owned purchase removes it.
using System;
using System.Collections.Generic;
using System.Linq;

public class GooglePurchase
{
	public string productId;
	public string developerPayload;
}

public class GoogleSkuInfo
{
	public string productId;
	public string title;
	public string description;
	public string price;
	public long priceAmountMicros;
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void BillingSupported() { billingSupportedEvent?.Invoke(); }
	internal static void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
	internal static void PurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
	internal static void ConsumeSucceeded(GooglePurchase purchase) { consumePurchaseSucceededEvent?.Invoke(purchase); }
	internal static void ConsumeFailed(string error) { consumePurchaseFailedEvent?.Invoke(error); }

	internal static void Reset()
	{
		billingSupportedEvent = null;
		billingNotSupportedEvent = null;
		queryInventorySucceededEvent = null;
		queryInventoryFailedEvent = null;
		purchaseCompleteAwaitingVerificationEvent = null;
		purchaseSucceededEvent = null;
		purchaseFailedEvent = null;
		consumePurchaseSucceededEvent = null;
		consumePurchaseFailedEvent = null;
	}
}

public static class GoogleIAB
{
	static readonly List<GooglePurchase> purchases = new List<GooglePurchase>();

	// Test hook: the player owns this product (bought outside the game or on another device).
	public static void AddPurchase(string productId, string developerPayload)
	{
		purchases.Add(new GooglePurchase { productId = productId, developerPayload = developerPayload });
	}

	public static void init(string publicKey)
	{
		// Billing is reported as supported at once, inside init; the plugin raises its billing
		// event later from the service and may raise billingNotSupportedEvent instead.
		GoogleIABManager.BillingSupported();
	}

	public static void setAutoVerifySignatures(bool shouldVerify)
	{
	}

	public static void queryInventory(string[] skus)
	{
		// SKU details are built from the IDs: the title is the ID, the price is empty and
		// priceAmountMicros is 0. Google Play returns the listed title and price.
		GoogleIABManager.QueryInventorySucceeded(new List<GooglePurchase>(purchases),
			skus.Select(id => new GoogleSkuInfo { productId = id, title = id, description = string.Empty, price = string.Empty }).ToList());
	}

	public static void purchaseProduct(string sku, string developerPayload)
	{
		GoogleIABManager.PurchaseFailed("User canceled", 1);
	}

	public static void consumeProduct(string sku)
	{
		GooglePurchase owned = purchases.Find(p => p.productId == sku);
		if (owned != null)
		{
			purchases.Remove(owned);
			GoogleIABManager.ConsumeSucceeded(owned);
		}
		else
			GoogleIABManager.ConsumeFailed("Item not owned: " + sku);
	}

	public static void consumeProducts(string[] skus)
	{
		foreach (string sku in skus)
			consumeProduct(sku);
	}

	public static void unbindService()
	{
	}

	internal static void Reset()
	{
		purchases.Clear();
	}
}
