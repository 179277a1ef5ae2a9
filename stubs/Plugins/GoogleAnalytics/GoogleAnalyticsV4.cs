// Stand-in for Google Analytics v4: the component the host adds is the live instance; sessions, screens,
// transactions and items are printed.
using System;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
	static GoogleAnalyticsV4 instance;

	public static GoogleAnalyticsV4 getInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
	}

	public void StartSession()
	{
		Console.WriteLine("Analytics: session started");
	}

	public void StopSession()
	{
		Console.WriteLine("Analytics: session stopped");
	}

	public void LogScreen(string title)
	{
		Console.WriteLine("Analytics: screen " + title);
	}

	public void LogTransaction(TransactionHitBuilder builder)
	{
		Console.WriteLine("Analytics: transaction " + builder.transactionID + " (" + builder.affiliation + ")");
	}

	public void LogItem(ItemHitBuilder builder)
	{
		Console.WriteLine("Analytics: item " + builder.name + " " + builder.sku + " in transaction " + builder.transactionID);
	}

	internal static void Reset()
	{
		instance = null;
	}
}

/// <summary>
/// This builder keeps only the transaction ID and affiliation; the Google Analytics one also takes
/// revenue, tax, shipping and currency.
/// </summary>
public class TransactionHitBuilder
{
	internal string transactionID;
	internal string affiliation;

	public TransactionHitBuilder SetTransactionID(string id)
	{
		transactionID = id;
		return this;
	}

	public TransactionHitBuilder SetAffiliation(string value)
	{
		affiliation = value;
		return this;
	}
}

public class ItemHitBuilder
{
	internal string transactionID;
	internal string name;
	internal string sku;

	public ItemHitBuilder SetTransactionID(string id)
	{
		transactionID = id;
		return this;
	}

	public ItemHitBuilder SetName(string value)
	{
		name = value;
		return this;
	}

	public ItemHitBuilder SetSKU(string value)
	{
		sku = value;
		return this;
	}
}
