/*
 * Drives a car-picker screen in which one element of Cars is shown at a time. AutoSeguente and
 * AutoPrecedente step through the cars with wrap-around, and Update rewrites the stat labels and
 * the balance every frame from whichever car is active. Ownership and choice live in PlayerPrefs:
 * the key "purchased"+index marks a bought car, "SelectedCar" holds the chosen index and "sghei"
 * holds the balance. ButtonLab doubles as state, showing a price, SELECT or CURRENT, and Update
 * reads its text to toggle the bills and own markers. PurchaseOrSelect opens a confirmation panel,
 * and ConfirmPurchase then debits the price and selects the car.
 */
using UnityEngine;

public class GarageHandler : MonoBehaviour


{
	
	
	/// <summary>
	/// Cars, Prices and the purchased/SelectedCar keys all share one index. Every method finds the
	/// current car by scanning for the last active entry, and falls back to index 0 when none is
	/// active.
	/// </summary>
	public GameObject[] Cars;
	/// <summary>
	/// Replaced in Start, so inspector values have no effect. Its 11 entries must cover every Cars
	/// index that the stepping methods can reach.
	/// </summary>
	public int[] Prices;
	public UILabel ButtonLab;
	public UILabel traction;
	public UILabel power;
	public UILabel weight;
	public GameObject confirmPurchase;
	public GameObject confirmShop;
	public GameObject shopWind;
	public UILabel money;
	public GameObject bills;
	public GameObject own;
	public GameObject jspecLb;
	public GameObject sspecLb;
	public GameObject bspecLb;
	/// <summary>
	/// Scratch key rebuilt before each lookup, e.g. "purchased3" for the fourth car.
	/// </summary>
	string purchasedThis="purchased";
	
	// Use this for initialization
	void Start ()
		
	{
		
		money.text=""+PlayerPrefs.GetInt("sghei");
		
		// Prices are index-aligned with Cars: Prices[0] is the price of Cars[0].
		Prices=new int[]{40000,45000,49000,90500,106000,98000,103000,105000,170000,239500,250000};
		
		
		
		
		// With a saved choice, all cars are hidden and only the saved one is shown, labelled
		// CURRENT. Without a saved choice, the scene's initially active car stays. The stored
		// index must lie within Cars.
		if (PlayerPrefs.HasKey("SelectedCar")){
			for (int i=0;i<Cars.Length;i++){
				Cars[i].SetActive(false);
			}
			ButtonLab.text="CURRENT";
			Cars[PlayerPrefs.GetInt ("SelectedCar")].SetActive(true);
		}
		
		
		
	}
	
	// Update is called once per frame
	void Update ()
		
		
	{
		// Back closes the innermost open confirmation panel first, and leaves the scene only when
		// neither panel is open.
		if (Input.GetKeyDown(KeyCode.Escape)){
			if (confirmPurchase.activeInHierarchy){
				confirmPurchase.SetActive(false);  //hands over back button event if navigating shop
			}  else if (confirmShop.activeInHierarchy){
				confirmShop.SetActive(false);  //hands over back button event if navigating shop
			}else {
				Application.LoadLevel(0);
			}
		}
		
		
		
		
		// Re-read every frame so the label follows the debit made in ConfirmPurchase.
		money.text=""+PlayerPrefs.GetInt("sghei");
		
		// Stats are fixed per index, and if several cars were active the last matching block wins.
		// The spec labels mark the class: indexes 0-2 show jspecLb, 3-8 sspecLb and 9-10 bspecLb,
		// the same ranges MenuHandling checks before each championship.
		if (Cars[0].activeInHierarchy){
			traction.text="TRACTION: FWD";
			power.text="POWER: 225 HP";
			weight.text="1000 KG";
			jspecLb.SetActive (true);
			sspecLb.SetActive(false);
			bspecLb.SetActive(false);
			
		}
		if (Cars[1].activeInHierarchy){
			traction.text="TRACTION: FWD";
			power.text="POWER: 218 HP";
			weight.text="950 KG";
			jspecLb.SetActive (true);
			sspecLb.SetActive(false);
			bspecLb.SetActive(false);
 			
		}
		if (Cars[2].activeInHierarchy){
			traction.text="TRACTION: FWD";
			power.text="POWER: 250 HP";
			weight.text="1020 KG";
			jspecLb.SetActive (true);
			sspecLb.SetActive(false);
			bspecLb.SetActive(false);
			
		}
		if (Cars[3].activeInHierarchy){
			traction.text="TRACTION: AWD";
			power.text="POWER: 378 HP";
			weight.text="950 KG";
			jspecLb.SetActive (false);
			sspecLb.SetActive(true);
			bspecLb.SetActive(false);
			
		}
		if (Cars[4].activeInHierarchy){
			traction.text="TRACTION: AWD";
			power.text="POWER: 380 HP";
			weight.text="952 KG";
			jspecLb.SetActive (false);
			sspecLb.SetActive(true);
			bspecLb.SetActive(false);
			
		}
		if (Cars[5].activeInHierarchy){
			traction.text="TRACTION: AWD";
			power.text="POWER: 385 HP";
			weight.text="956 KG";
			jspecLb.SetActive (false);
			sspecLb.SetActive(true);
			bspecLb.SetActive(false);
			
		}
		if (Cars[6].activeInHierarchy){
			traction.text="TRACTION: AWD";
			power.text="POWER: 388 HP";
			weight.text="953 KG";
			jspecLb.SetActive (false);
			sspecLb.SetActive(true);
			bspecLb.SetActive(false);
			
		}
		if (Cars[7].activeInHierarchy){
			traction.text="TRACTION: AWD";
			power.text="POWER: 389 HP";
			weight.text="959 KG";
			jspecLb.SetActive (false);
			sspecLb.SetActive(true);
			bspecLb.SetActive(false);
			
		}
		if (Cars[8].activeInHierarchy){
			traction.text="TRACTION: AWD";
			power.text="POWER: ??? HP";
			weight.text="970 KG";
			jspecLb.SetActive (false);
			sspecLb.SetActive(true);
			bspecLb.SetActive(false);
			
		}
		if (Cars[9].activeInHierarchy){
			traction.text="TRACTION: AWD";
			power.text="POWER: ??? HP";
			weight.text="890 KG";
			jspecLb.SetActive (false);
			sspecLb.SetActive(false);
			bspecLb.SetActive(true);
			
		}
		if (Cars[10].activeInHierarchy){
			traction.text="TRACTION: AWD";
			power.text="POWER: ??? HP";
			weight.text="910 KG";
			jspecLb.SetActive (false);
			sspecLb.SetActive(false);
			bspecLb.SetActive(true);
			
		}
		
		// Only CURRENT and SELECT count as owned. Any other text, such as a price, shows the bills
		// marker.
		if (ButtonLab.text=="CURRENT" ||  ButtonLab.text=="SELECT"){
			bills.SetActive(false);
			own.SetActive(true);
		} else {
			bills.SetActive(true);
			own.SetActive(false);
		}
		
		
	}
	public void BackButton()
	{
		loadHandler.LivelloDaCaricare=0;
		Application.LoadLevel(34);	
	}
	/// <summary>
	/// Hides the current car and shows the next one, copying the old car's rotation so the display
	/// angle carries over. It then relabels the button with the price, SELECT or CURRENT.
	/// </summary>
	public void AutoSeguente()
		
	{
		
		
		
		int indexArray=0;
		for (int i=0;i<Cars.Length;i++){
			if (Cars[i].activeInHierarchy){
				indexArray=i; 
			}
			
		}
		Cars[indexArray].SetActive(false);
		int oldValue=indexArray;

		
// Setting -1 makes indexArray+1 equal 0; with 11 cars, index 10 wraps to 0.
if (indexArray==Cars.Length-1){
	indexArray=-1;
		}
		
		
		Cars[indexArray+1].transform.rotation = Cars[oldValue].transform.rotation;
		Cars[indexArray+1].SetActive(true);
		
		
		
		
		// An unowned car shows its price; an owned car shows CURRENT if it is the saved choice,
		// SELECT otherwise.
		purchasedThis="purchased"+(indexArray+1);
		if (!PlayerPrefs.HasKey(purchasedThis)){
			ButtonLab.text=""+Prices[indexArray+1];
		} else
		{
			if (PlayerPrefs.GetInt ("SelectedCar")==indexArray+1){
				ButtonLab.text="CURRENT";	
			} else {
				ButtonLab.text="SELECT";
			}
		}
		
	}
	/// <summary>
	/// Mirrors AutoSeguente but moves backwards.
	/// </summary>
	public void AutoPrecedente()
	{
		// Loads in the previous car and displays it.
		int indexArray = 0;
		for (int i=0;i<Cars.Length;i++)
		{
			if (Cars[i].activeInHierarchy)
			{
				indexArray=i; 
			}
			
		}
		Cars[indexArray].SetActive(false);
		int oldValue=indexArray;
		if (indexArray==0)
		{
			// Setting Cars.Length makes indexArray-1 the last index; with 11 cars, index 0 wraps
			// to 10.
			indexArray=Cars.Length;	
		}
		Cars[indexArray-1].transform.rotation = Cars[oldValue].transform.rotation;
		Cars[indexArray-1].SetActive(true);
		
		purchasedThis="purchased"+(indexArray-1);
		if (!PlayerPrefs.HasKey(purchasedThis)){
			ButtonLab.text=""+Prices[indexArray-1];
		} else
		{
			if (PlayerPrefs.GetInt ("SelectedCar")==indexArray-1){
				ButtonLab.text="CURRENT";	
			} else {
				ButtonLab.text="SELECT";
			}
		}
		
		
		
		
	}

	
	
	
	
	/// <summary>
	/// For an unowned car, confirmPurchase opens only when the balance is strictly greater than the
	/// price; with a balance of 40000 and a price of 40000 it opens confirmShop instead. An owned
	/// car that is not already chosen becomes the selection.
	/// </summary>
	public void PurchaseOrSelect()
		
	{
		
		int indexArray=0;
		for (int i=0;i<Cars.Length;i++){
			if (Cars[i].activeInHierarchy){
				indexArray=i;
			}
			
		}
		purchasedThis="purchased"+indexArray;
		if (!PlayerPrefs.HasKey(purchasedThis)){
			if (PlayerPrefs.GetInt("sghei")>Prices[indexArray]){
				confirmPurchase.SetActive(true);
			} else
			{
				confirmShop.SetActive(true);
			}
			
			
		}  else
		{
			if (PlayerPrefs.GetInt ("SelectedCar")!=indexArray){
				ButtonLab.text="CURRENT";	
				PlayerPrefs.SetInt("SelectedCar", indexArray);
			} else {
				
				Debug.Log("si");
			}
		}
		
		
	}



	/// <summary>
	/// Re-scans for the active car, so the shown car must not change while the dialog is open. It
	/// debits the price, marks the car owned with 1 and selects it.
	/// </summary>
	public void ConfirmPurchase()

		
		{
			int indexArray=0;
			for (int i=0;i<Cars.Length;i++){
				if (Cars[i].activeInHierarchy){
					indexArray=i;
				}
				
			}
		confirmPurchase.SetActive(false);
			PlayerPrefs.SetInt("sghei",PlayerPrefs.GetInt("sghei")-Prices[indexArray]);
			
			purchasedThis="purchased"+indexArray;
			
			PlayerPrefs.SetInt(purchasedThis,1);
			PlayerPrefs.SetInt("SelectedCar", indexArray);
			money.text=""+PlayerPrefs.GetInt("sghei");
			ButtonLab.text="CURRENT";
		}

	public void DenyPurchase()

		
		{
		confirmPurchase.SetActive(false);
			
		}

	public void DenyShop()

		
		{
			confirmShop.SetActive(false);
			
			
		}
	/// <summary>
	/// The static flag persists across the scene load, and MenuHandling.Start reads it to open the
	/// purchase window at once.
	/// </summary>
	public void OpenShop()

		
		{
		MenuHandling.OpenPurchase=true;
		loadHandler.LivelloDaCaricare=0;
		Application.LoadLevel(34);
			
			
		}
	public void CloseShop()

		
		{
			shopWind.SetActive(false);
			
			
		}

	
	}
