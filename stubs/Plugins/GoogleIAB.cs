// Stand-in for the Prime31 Google Play billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase, GoogleSkuInfo).
// It answers unpaid: init succeeds, queryInventory prices the requested SKUs and lists no purchases,
// purchaseProduct fails. Events are raised at once, inside the call.
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	// Switch for tests only: the SKUs the player owns. Empty (unpaid) unless a test under tests/ fills it;
	// then purchaseProduct of an owned SKU succeeds and queryInventory lists the owned SKUs as purchased.
	public static List<string> ownedSkus = new List<string>();

	public static void init(string publicKey)
	{
		Debug.Log("GoogleIAB.init");
		GoogleIABManager.RaiseBillingSupported();
	}

	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		List<GoogleSkuInfo> skuInfos = new List<GoogleSkuInfo>();
		foreach(string sku in skus)
		{
			skuInfos.Add(new GoogleSkuInfo(sku, sku, "Stand-in product " + sku, "$0.99"));
			if(ownedSkus.Contains(sku))
			{
				purchases.Add(new GooglePurchase(sku));
			}
		}
		GoogleIABManager.RaiseQueryInventorySucceeded(purchases, skuInfos);
	}

	public static void purchaseProduct(string sku)
	{
		Debug.Log("GoogleIAB.purchaseProduct: " + sku);
		if(ownedSkus.Contains(sku))
		{
			GoogleIABManager.RaisePurchaseSucceeded(new GooglePurchase(sku));
		}
		else
		{
			GoogleIABManager.RaisePurchaseFailed("Billing unavailable: the store stand-in sells nothing", 3);
		}
	}
}

public static class GoogleIABManager
{
#pragma warning disable 67 // the stand-in never raises these: billing is always supported and answers at once
	public static event System.Action<string> billingNotSupportedEvent;
	public static event System.Action<string> queryInventoryFailedEvent;
	public static event System.Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event System.Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event System.Action<string> consumePurchaseFailedEvent;
#pragma warning restore 67
	public static event System.Action billingSupportedEvent;
	public static event System.Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event System.Action<GooglePurchase> purchaseSucceededEvent;
	public static event System.Action<string, int> purchaseFailedEvent;

	internal static void RaiseBillingSupported() { billingSupportedEvent?.Invoke(); }
	internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus) { queryInventorySucceededEvent?.Invoke(purchases, skus); }
	internal static void RaisePurchaseSucceeded(GooglePurchase purchase) { purchaseSucceededEvent?.Invoke(purchase); }
	internal static void RaisePurchaseFailed(string error, int response) { purchaseFailedEvent?.Invoke(error, response); }
}

public class GooglePurchase
{
	public enum GooglePurchaseState { Purchased }

	public string productId { get; private set; }
	public GooglePurchaseState purchaseState { get; private set; }

	public GooglePurchase(string productId)
	{
		this.productId = productId;
		purchaseState = GooglePurchaseState.Purchased;
	}

	public override string ToString() { return productId + " (" + purchaseState + ")"; }
}

public class GoogleSkuInfo
{
	public string productId { get; private set; }
	public string title { get; private set; }
	public string description { get; private set; }
	public string price { get; private set; }

	public GoogleSkuInfo(string productId, string title, string description, string price)
	{
		this.productId = productId;
		this.title = title;
		this.description = description;
		this.price = price;
	}
}
