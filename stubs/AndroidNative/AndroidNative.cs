// Stand-in for the Android plug-in's ad, billing and Google Play services; no service is reached.
// Ads and leaderboards log what they were asked, sign-in signs in the machine's user, and billing
// answers unpaid: only a test's own call to MarkPaid makes a product paid.
using System;
using System.Collections.Generic;
using UnityEngine;
using SA.Common.Pattern;

namespace SA.Common.Pattern
{
	public class Singleton<T> where T : class, new()
	{
		static T _instance;
		public static T Instance { get { return _instance ?? (_instance = new T()); } }
	}
}

public class AndroidAdMobController
{
	public void Init(string adUnitId) { Debug.Log("Ads set up for " + adUnitId); }
	public void SetInterstisialsUnitID(string adUnitId) { Debug.Log("Interstitial unit " + adUnitId); }
	public void LoadInterstitialAd() { Debug.Log("Interstitial ad asked for; none is loaded"); }
	public void ShowInterstitialAd() { Debug.Log("Interstitial ad asked to show; none is shown"); }
}

public static class AndroidAdMob
{
	public static AndroidAdMobController Client { get { return Singleton<AndroidAdMobController>.Instance; } }
}

public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }

public class GooglePlayerTemplate
{
	public string name;
}

public class GooglePlayConnection
{
	public static GPConnectionState state = GPConnectionState.STATE_DISCONNECTED;
	public static event Action ActionPlayerConnected = delegate { };
	public static event Action ActionPlayerDisconnected = delegate { };

	public void Connect()
	{
		Singleton<GooglePlayManager>.Instance.player = new GooglePlayerTemplate { name = Environment.UserName };
		state = GPConnectionState.STATE_CONNECTED;
		ActionPlayerConnected();
	}

	public void Disconnect()
	{
		state = GPConnectionState.STATE_DISCONNECTED;
		ActionPlayerDisconnected();
	}
}

public class GooglePlayManager
{
	public GooglePlayerTemplate player;
	public void SubmitScore(string leaderboardId, long score) { Debug.Log("Score " + score + " submitted to " + leaderboardId); }
	public void ShowLeaderBoardsUI() { Debug.Log("Leaderboards shown"); }
}

public class GooglePurchaseTemplate
{
	public string SKU;
}

public class GoogleProductTemplate
{
	public string SKU;
	public string Title;
	public string LocalizedPrice;
}

public class BillingResult
{
	public bool isSuccess;
	public GooglePurchaseTemplate purchase;

	public BillingResult(bool isSuccess, string sku = null)
	{
		this.isSuccess = isSuccess;
		purchase = new GooglePurchaseTemplate { SKU = sku };
	}
}

public class AndroidInventory
{
	public List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();
	internal readonly List<string> paid = new List<string>();

	public bool IsProductPurchased(string sku) { return paid.Contains(sku); }

	/// <summary>For a test alone: the store takes this product as paid.</summary>
	public void MarkPaid(string sku) { paid.Add(sku); }
}

public class AndroidInAppPurchaseManager
{
	public static event Action<BillingResult> ActionProductPurchased = delegate { };
	public static event Action<BillingResult> ActionProductConsumed = delegate { };
	public static event Action<BillingResult> ActionBillingSetupFinished = delegate { };
	public static event Action<BillingResult> ActionRetrieveProducsFinished = delegate { };

	public static AndroidInAppPurchaseManager Client { get { return Singleton<AndroidInAppPurchaseManager>.Instance; } }

	public AndroidInventory Inventory = new AndroidInventory();
	readonly List<string> skus = new List<string>();

	public void AddProduct(string sku) { skus.Add(sku); }

	public void Connect() { ActionBillingSetupFinished(new BillingResult(true)); }

	/// <summary>One product a SKU; the price is store data that is not had here, so it stays empty.</summary>
	public void RetrieveProducDetails()
	{
		Inventory.Products = skus.ConvertAll(sku => new GoogleProductTemplate { SKU = sku, Title = sku, LocalizedPrice = "" });
		ActionRetrieveProducsFinished(new BillingResult(true));
	}

	public void Purchase(string sku)
	{
		bool paid = Inventory.IsProductPurchased(sku);
		Debug.Log("Purchase of " + sku + (paid ? " paid" : " not paid"));
		ActionProductPurchased(new BillingResult(paid, sku));
	}

	public void Consume(string sku) { ActionProductConsumed(new BillingResult(Inventory.paid.Remove(sku), sku)); }
}

/// <summary>The plug-in's example game data: records the coins boost.</summary>
public class GameDataExample
{
	public static void EnableCoinsBoost() { PlayerPrefs.SetInt("coins_bonus", 1); }
}
