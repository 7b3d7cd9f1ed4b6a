/*
 * Sells four consumable coin packs through the Android billing plugin and credits the coins to the
 * "sghei" PlayerPrefs integer. The static init registers the pack SKUs, subscribes the callbacks
 * and connects. The chain then runs connect, then fetch product details, then UpdateStoreData,
 * which caches localized prices and consumes packs still owned. A bought pack is consumed straight
 * away, and coins are added only when the consume succeeds. The instance part shows prices on
 * labels, routes buy buttons and gives one-time rewards for rating and liking.
 */
using UnityEngine;

public class iapsHandler : MonoBehaviour {

	public GameObject thisRoot;
	public GameObject ReviewWind;
	public GameObject LikeWind;


	/// <summary>
	/// Set by UpdateStoreData and shared by every instance; they stay null until product details
	/// arrive.
	/// </summary>
	public static string smallPackPrice =null;
	public static string mediumPackPrice;
	public static string largePackPrice;
	public static string kingPackPrice;

	public UILabel SmallPackPrice, MediumPackPrice, LargePackPrice, KingPackPrice;




	/// <summary>
	/// Becomes true only after product details are retrieved successfully.
	/// </summary>
	private static bool _isInited = false;


	public const string SMALL_PACK = "small_pack";
	public const string MEDIUM_PACK = "medium_pack";
	public const string LARGE_PACK = "large_pack";
	public const string KING_PACK = "king_pack";
	public const string COINS_BOOST = "coins_bonus";


	
	
	/// <summary>
	/// Makes init run once per process, so Awake in later scenes does not add products or subscribe
	/// handlers again; a second subscription would credit each consume twice.
	/// </summary>
	private static bool ListnersAdded = false;
	
	
	void Awake() {
		init();

	}

	void Start(){
		// Only the key's presence is checked; it is set when the reward is claimed, so each window
		// shows until used once.
		if (PlayerPrefs.HasKey ("Rated")) {
			ReviewWind.SetActive (false);
				}
		if (PlayerPrefs.HasKey ("Liked")) {
			LikeWind.SetActive (false);
		}
	}
	
	public static void init() { 
		
		if(ListnersAdded) {
			return;
		}
		
		AndroidInAppPurchaseManager.Client.AddProduct (SMALL_PACK);
		AndroidInAppPurchaseManager.Client.AddProduct (MEDIUM_PACK);
		AndroidInAppPurchaseManager.Client.AddProduct (LARGE_PACK);
		AndroidInAppPurchaseManager.Client.AddProduct (KING_PACK);

		AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
		AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
		
		AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected; 
		// Handlers are subscribed before Connect, so the setup callback has a listener.
		AndroidInAppPurchaseManager.Client.Connect();
		
		ListnersAdded = true;
	}

	public static void purchase(string SKU){
		AndroidInAppPurchaseManager.Client.Purchase (SKU);
	}
	
	public static void consume(string SKU){
		AndroidInAppPurchaseManager.Client.Consume (SKU);
	}
	
	
	
	public static bool isInited { 
		get {
			return _isInited;
		}
	}
	
	
	
	
	/// <summary>
	/// Packs are consumed immediately rather than credited here; coins come from
	/// OnProcessingConsumeProduct once the consume succeeds. COINS_BOOST is not consumed and turns
	/// on the boost instead.
	/// </summary>
	private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
		switch (purchase.SKU) {
			case SMALL_PACK:
			consume(SMALL_PACK);
			break;

			case MEDIUM_PACK:
			consume(MEDIUM_PACK);
			break;

			case LARGE_PACK:
			consume(LARGE_PACK);
			break;

			case KING_PACK:
			consume(KING_PACK);
			break;

		case COINS_BOOST:
			GameDataExample.EnableCoinsBoost();
			break;

			
		}
	}
	
	/// <summary>
	/// Example: with "sghei" at 1200, a successful SMALL_PACK consume stores 51200.
	/// </summary>
	private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
		switch (purchase.SKU) {
			case SMALL_PACK:
				PlayerPrefs.SetInt("sghei",PlayerPrefs.GetInt("sghei")+50000);
				break;
			
			case MEDIUM_PACK:
				PlayerPrefs.SetInt("sghei",PlayerPrefs.GetInt("sghei")+100000);
			break;
		case LARGE_PACK:
			PlayerPrefs.SetInt("sghei",PlayerPrefs.GetInt("sghei")+450000);
			break;
		case KING_PACK:
			PlayerPrefs.SetInt("sghei",PlayerPrefs.GetInt("sghei")+1000000);
			break;
			
		}
	}
	
	private static void OnProductPurchased(BillingResult result) {
		
		if(result.isSuccess) {
			OnProcessingPurchasedProduct (result.purchase);
		} else {

		}
	}
	
	private static void OnProductConsumed(BillingResult result) {
		if(result.isSuccess) {
			OnProcessingConsumeProduct (result.purchase);
		} else {

		}
	}
	
	private static void OnBillingConnected(BillingResult result) {
		// Unsubscribes first so this runs only once.
		AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
		if(result.isSuccess) {
			
			
			
			AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
			// Next step of the setup chain, handled by OnRetrieveProductsFinised.
			AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
		}
	}
	
	private static void OnRetrieveProductsFinised(BillingResult result) {
		AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
		
		if(result.isSuccess) {
			
			UpdateStoreData();
			_isInited = true;
			
			
			
		} else  {

		}
	}
	
	
	private static void UpdateStoreData() {
		
		foreach(GoogleProductTemplate p in AndroidInAppPurchaseManager.Client.Inventory.Products) {
			
			
			Debug.Log("Loaded product: " + p.Title);
			
			if (p.SKU == SMALL_PACK) {
				smallPackPrice = p.LocalizedPrice;
			}

			if (p.SKU == MEDIUM_PACK) {
				mediumPackPrice = p.LocalizedPrice;
			}

			if (p.SKU == LARGE_PACK) {
				largePackPrice = p.LocalizedPrice;
			}


			if (p.SKU == KING_PACK) {
				kingPackPrice = p.LocalizedPrice;
			}
		}
		
		
		
		
		
		// Packs still owned in the inventory are consumed now, which credits their coins through
		// OnProductConsumed.
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(SMALL_PACK)) {
			consume(SMALL_PACK); 
			
		}
		
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(MEDIUM_PACK)) {
			consume(MEDIUM_PACK); 
			
		}


		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(LARGE_PACK)) {
			consume(LARGE_PACK); 
			
		}
		

		
		if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(KING_PACK)) {
			consume(KING_PACK); 
			
		}

		
		
	}

	public void ReviewGame(){

		PlayerPrefs.SetInt ("Rated", 1);
			Application.OpenURL("http://play.google.com/store/apps/details?id=com.sample.drivinggame");
		// Grants 800 once; Start hides this window on later loads because "Rated" is set.
		PlayerPrefs.SetInt ("sghei", PlayerPrefs.GetInt ("sghei") + 800);

		ReviewWind.SetActive(false);
	}

	public void LikeFbPage(){
		PlayerPrefs.SetInt ("Liked", 1);
			Application.OpenURL("http://www.facebook.com/sampledrivinggame");
		PlayerPrefs.SetInt ("sghei", PlayerPrefs.GetInt ("sghei") + 1000);

		LikeWind.SetActive(false);
	}

	public void BuySmall(){
		purchase (SMALL_PACK);
	}


	public void BuyMedium(){
		purchase (MEDIUM_PACK);
	}

	public void BuyLarge(){
		purchase (LARGE_PACK);
	}

	public void BuyKing(){
		purchase (KING_PACK);
	}

	void Update(){

		// Labels are refreshed every frame only while the store root is visible; before retrieval
		// they get null prices.
		if (thisRoot.activeInHierarchy) {
			SmallPackPrice.text = smallPackPrice;
			MediumPackPrice.text = mediumPackPrice;
			LargePackPrice.text = largePackPrice;
			KingPackPrice.text = kingPackPrice;
		}


	}
}
