/*
 * Runs the main menu. It seeds default PlayerPrefs on first launch, keeps the balance and Google
 * Play login labels current, and routes buttons either to panels or to scene loads, which mostly
 * set loadHandler.LivelloDaCaricare and then load scene 34. Championship starts check the saved
 * car index against each class's range, clear progress keys and store ChampionshipType 0, 1 or 2.
 * ComponiStage and ContinueChamp later combine that type with StageComputed to name and resume the
 * next stage.
 */
using UnityEngine;

using SA.Common.Pattern;


public class MenuHandling : MonoBehaviour {
	/// <summary>
	/// The next stage number, one past StageComputed. It is 1 when no stage is saved, because
	/// GetInt then returns 0.
	/// </summary>
	int lastLevel;
	public GameObject confirmChamp;
	public GameObject ProcessoNome;
	public UILabel driverName;
	public UILabel coDriverName;
	public GameObject driverFlag;
	public GameObject coDriverFlag;
	public GameObject drivername;
	public GameObject codrivername;
	public GameObject confirmName;
	public GameObject GPlusConnect;
	public  UILabel userName;
	public GameObject settingsWindow;
	public GameObject purchaseWindow;
	public UILabel currentStage;
	public GameObject ChampionshipType;
	public GameObject needSChamp;
	public GameObject needJChamp;
	public GameObject needBChamp;
	public UILabel moneyDisplay;
	public UILabel inOrOut;
	bool IsInterstisialsAdReady = false;
	const string myInterstitials = "YOUR_AD_UNIT_ID"; 
	/// <summary>
	/// Static, so Start connects automatically only once per run, not on every return to the menu.
	/// </summary>
	public static bool TryConn = true;
	/// <summary>
	/// Set by GarageHandler.OpenShop. Start opens the purchase window while it is true, and
	/// closeShop clears it.
	/// </summary>
	public static bool OpenPurchase=false;
	public GameObject palmares;
	
	//language vars
	public GameObject ChoseLanguage;
	public GameObject containerSetLanguage;
	public GameObject confirmLanguage;

	/// <summary>
	/// A graphics value of 1 picks quality level 0, and any other value picks level 5. This runs in
	/// Awake, ahead of every Start.
	/// </summary>
	void Awake()
	{
		
		
		if (PlayerPrefs.GetInt("graphics")==1){
			QualitySettings.SetQualityLevel(0);
		} else {
			QualitySettings.SetQualityLevel(5);
		}
		
		
		
	}
	
	// Use this for initialization
	void Start () {

		// At launch the language panel appears only for players who already have a saved name but
		// no language. New players reach it through ShutPanelName after naming.
		if(!PlayerPrefs.HasKey("naviLanguage")){
			if(PlayerPrefs.HasKey("nome")){
				containerSetLanguage.SetActive(true);
			}
		}

		
		//reset at the beginning
		if(!PlayerPrefs.HasKey("ftimer")){
			// Runs only while ftimer is absent, so the starting balance is granted once.
			PlayerPrefs.SetInt("sghei",100100100);
			PlayerPrefs.SetInt("ftimer",1);
		}
		
		// Each setting gets 0 only if missing, which leaves saved choices untouched.
		if(!PlayerPrefs.HasKey("steering")){
			PlayerPrefs.SetInt("steering",0);
		}
		if(!PlayerPrefs.HasKey("audioMute")){
			PlayerPrefs.SetInt("audioMute",0);
		}
		if(!PlayerPrefs.HasKey("graphics")){
			PlayerPrefs.SetInt("graphics",0);
		}
		if(!PlayerPrefs.HasKey("damage")){
			PlayerPrefs.SetInt("damage", 0);
		}
		
		
		//if previously clicked car from garage
		if (OpenPurchase){
			openShop();
		}
		
		StageArcade.ArcadeMode=false;
		
		
		lastLevel=PlayerPrefs.GetInt("StageComputed")+1;
		
		
		// firstConn is absent until the sign-in prompt is answered; both ConnectToPlus and
		// ShutGplusPanel set it.
		if (!PlayerPrefs.HasKey("firstConn")){
			GPlusConnect.SetActive(true);
		}
		
		
		
		// Handlers are added on every Start and removed in OnDestroy, so only the live menu hears
		// a sign-in.
		GooglePlayConnection.ActionPlayerConnected += OnPlayerConnected;		
		GooglePlayConnection.ActionPlayerDisconnected += OnPlayerDisconnected;
		
		
		moneyDisplay.text=""+PlayerPrefs.GetInt("sghei");
		
		
		// Only players who answered the prompt are reconnected automatically.
		if (PlayerPrefs.HasKey("firstConn")){
			if (TryConn){
				Singleton<GooglePlayConnection>.Instance.Connect ();
				TryConn=false;
			}
			
		}

		// Covers a connection made before this menu loaded, for which no connect event will arrive
		// here.
		if (GooglePlayConnection.state==GPConnectionState.STATE_CONNECTED){
			userName.text = Singleton<GooglePlayManager>.Instance.player.name;
		}

	}
	

	void OnDestroy () {
		GooglePlayConnection.ActionPlayerConnected -= OnPlayerConnected;
		GooglePlayConnection.ActionPlayerDisconnected -= OnPlayerDisconnected;
	}

	/// <summary>
	/// Polled rather than event-driven, so the labels follow balance and connection changes made
	/// anywhere.
	/// </summary>
	void FixedUpdate () {
		moneyDisplay.text=""+PlayerPrefs.GetInt("sghei");
		
		if (GooglePlayConnection.state!=GPConnectionState.STATE_CONNECTED){
			inOrOut.text="Login";
		} else {
			inOrOut.text="Logout";
		}
		
	}
	/// <summary>
	/// A saved StageComputed means a championship is in progress, so the player is asked whether to
	/// continue and shown the next stage. Otherwise the menu goes straight to class choice.
	/// </summary>
	public void GoToChamps()
		
	{

		
		if (PlayerPrefs.HasKey("StageComputed")){
			confirmChamp.SetActive(true);
			currentStage.text=""+ComponiStage();
		}  else {
			
		            ChampionshipType.SetActive(true);
		}
		
	}
	public void FaiNewComunque()

	
	{
		confirmChamp.SetActive(false);
			
			 ChampionshipType.SetActive(true);
		
		
	}
	
	public void NewSChamp()
	{
		ChampionshipType.SetActive(false);
		
		// Without a chosen car, the player is sent to destination 32, the same one openGarage
		// uses.
		if (!PlayerPrefs.HasKey("SelectedCar")){
			loadHandler.LivelloDaCaricare=32;
			Application.LoadLevel(34);
		}  else
		{
			// Cars 3 to 8 may enter this championship.
			if (PlayerPrefs.GetInt("SelectedCar")>2 && PlayerPrefs.GetInt("SelectedCar")<9){
				
				// Starting over clears progress, stores ten zero points under PuntiPiloti and then
				// records the class.
				PlayerPrefs.DeleteKey("StageComputed");
				int[] Punti=new int[10];
				PlayerPrefsX.SetIntArray("PuntiPiloti",Punti);
				PlayerPrefs.DeleteKey("RallyChampsDone");
				PlayerPrefs.SetInt("ChampionshipType",1);
				loadHandler.LivelloDaCaricare=1;
				Application.LoadLevel(34);
			} else {
				
				// Indexes below 3 and above 8 both show needSChamp.
				if (PlayerPrefs.GetInt("SelectedCar")<3){
					needSChamp.SetActive(true);
					
					
				}
				if (PlayerPrefs.GetInt("SelectedCar")>8){
					needSChamp.SetActive(true);
				}
			}
			
		}
		
		
		
		
	}
	public void NewBChamp()
	{ 
		ChampionshipType.SetActive(false);
		
		if (!PlayerPrefs.HasKey("SelectedCar")){
			loadHandler.LivelloDaCaricare=32;
			Application.LoadLevel(34);
		}  else
		{
			// Only car indexes above 8 qualify for this class.
			if (PlayerPrefs.GetInt("SelectedCar")>8){
				
				PlayerPrefs.DeleteKey("StageComputed");
				PlayerPrefs.DeleteKey("RallyChampsDone");
				int[] Punti=new int[10];
				PlayerPrefsX.SetIntArray("PuntiPiloti",Punti);
				PlayerPrefs.SetInt("ChampionshipType",2);
				
				loadHandler.LivelloDaCaricare=1;
				Application.LoadLevel(34);
			}  else {
				needBChamp.SetActive(true);
			}
			
		}
		
		
		
		
	}
	public void NewJChamp()
	{
		ChampionshipType.SetActive(false);
		if (!PlayerPrefs.HasKey("SelectedCar")){
			loadHandler.LivelloDaCaricare=32;
			Application.LoadLevel(34);
		}  else
		{
			// Only car indexes 0-2 qualify for this class.
			if (PlayerPrefs.GetInt("SelectedCar")<3){
				
				PlayerPrefs.DeleteKey("StageComputed");
				PlayerPrefs.DeleteKey("RallyChampsDone");
				int[] Punti=new int[10];
				PlayerPrefsX.SetIntArray("PuntiPiloti",Punti);
				PlayerPrefs.SetInt("ChampionshipType",0);
				
				loadHandler.LivelloDaCaricare=1;
				Application.LoadLevel(34);
			}  else {
				needJChamp.SetActive(true);
			}
			
			
		}
		
		
		
		
	}
	/// <summary>
	/// For types 1 and 2 the stage number is passed to scene 34. For type 0, lastLevel values 5, 11
	/// and 17 skip ahead to 7, 13 and 19, and that scene is loaded directly.
	/// </summary>
	public void ContinueChamp(){
		
		if (PlayerPrefs.GetInt("ChampionshipType")==1 || PlayerPrefs.GetInt("ChampionshipType")==2){
			
			loadHandler.LivelloDaCaricare=lastLevel;
			Application.LoadLevel(34);
			
		} else {
			
			if (lastLevel==5){
				lastLevel=7;
			}
			if (lastLevel==11){
				lastLevel=13;
			}
			if (lastLevel==17){
				lastLevel=19;
			}
			
			
			Application.LoadLevel(lastLevel);
		}
		
		loadHandler.LivelloDaCaricare=lastLevel;
		Application.LoadLevel(34);
        PlayerPrefs.SetInt("SelectedCar",PlayerPrefs.GetInt("AutoUsata"));
		
		
	}

	/// <summary>
	/// Names are stored upper-cased, and the name step then gives way to flag choice.
	/// </summary>
	public void SetPlayerName (){
		string scr=driverName.text.ToUpper();
		PlayerPrefs.SetString("nome" , scr);
		drivername.SetActive(false);
		driverFlag.SetActive(true);
		
		
	}
	
	public void SetCoDriverName() {

		string scr = coDriverName.text.ToUpper ();
		PlayerPrefs.SetString ("nomeCo", scr);
		codrivername.SetActive (false);
		coDriverFlag.SetActive (true);


	
	}


	
	/// <summary>
	/// Closing the naming flow offers the language choice if none is saved yet.
	/// </summary>
	public void ShutPanelName(){
		
		confirmName.SetActive(false);
		drivername.SetActive(true);
		ProcessoNome.SetActive(false);
		
		
		if (!PlayerPrefs.HasKey("naviLanguage")){	
			containerSetLanguage.SetActive(true);
		}
		
	}
	
	
	
	
	
	
	
	/// <summary>
	/// Toggles sign-in. The label changes at once instead of waiting for the event, and FixedUpdate
	/// then keeps it in line with the real state.
	/// </summary>
	public void ConnectToPlus()
		
	{
			if (GooglePlayConnection.state!=GPConnectionState.STATE_CONNECTED){
			Singleton<GooglePlayConnection>.Instance.Connect ();
			GPlusConnect.SetActive(false);
			PlayerPrefs.SetInt("firstConn",1);
			inOrOut.text="Logout";
		} else
		{
			inOrOut.text="Login";
			Singleton<GooglePlayConnection>.Instance.Disconnect();
		}
		
	}
	/// <summary>
	/// When signed out this only starts a connection, so a second press is needed to see the
	/// boards.
	/// </summary>
	public void showLeaderboard()
	{
		if (GooglePlayConnection.state==GPConnectionState.STATE_CONNECTED){
			Singleton<GooglePlayManager>.Instance.ShowLeaderBoardsUI();
			
		} else {
			Singleton<GooglePlayConnection>.Instance.Connect();
		}
		
	}
	/// <summary>
	/// A first sign-in with no saved name opens the naming flow.
	/// </summary>
	private void OnPlayerConnected() {
		userName.text = Singleton<GooglePlayManager>.Instance.player.name;
		if (!PlayerPrefs.HasKey("nome")){
			ProcessoNome.SetActive(true);
		}
		
		
		
		
		
	}
	
	private void OnPlayerDisconnected() {
		userName.text = "Disconnected";
	}
	
	/// <summary>
	/// Dismissing the prompt also sets firstConn, so the prompt stays hidden and later launches
	/// reconnect automatically.
	/// </summary>
	public void ShutGplusPanel()

		
	{
		PlayerPrefs.SetInt("firstConn",1);
		if (!PlayerPrefs.HasKey("nome")){
			ProcessoNome.SetActive(true);
		}
		GPlusConnect.SetActive(false);
		
	}
	
	public void openSettings()

		
	{
		settingsWindow.SetActive(true);
	}
	
	public void closeSettings()

		
	{
		settingsWindow.SetActive(false);
	}
	public void openShop()

		
	{
		purchaseWindow.SetActive(true);
	}
	
	/// <summary>
	/// When the window was opened from the garage, closing it returns there and clears the flag;
	/// otherwise it only hides the window.
	/// </summary>
	public void closeShop()
		
		
	{
		if (OpenPurchase){
			loadHandler.LivelloDaCaricare=32;
			Application.LoadLevel(34);
			OpenPurchase=false;
		} else {
			purchaseWindow.SetActive(false);
		}
	}
	public void openGarage()

		
	{
		loadHandler.LivelloDaCaricare=32;
		Application.LoadLevel(34);
	}
	
	public void closeChampConfirm()

		
	{
		confirmChamp.SetActive(false);
	}
	
	
	/// <summary>
	/// Arcade also requires a chosen car first, sending the player to destination 32 otherwise.
	/// </summary>
	public void GoToArcade()
	{
		if (!PlayerPrefs.HasKey("SelectedCar")){
			loadHandler.LivelloDaCaricare=32;
			Application.LoadLevel(34);
		}  else {
			loadHandler.LivelloDaCaricare=33;
			Application.LoadLevel(34);
		}
		

		
	}
	
	
	/// <summary>
	/// Builds the label for lastLevel. The rally name goes by blocks of six (1-6 Italy up to 25 and
	/// above Wales). The stage number cycles 1-6 for types above 0 and 1-4 for type 0. For
	/// lastLevel 8 and type 1, temp runs 2,3,4,5,6,1,2, giving "Rally of Finland Stage 2"; for type
	/// 0 it gives 4.
	/// </summary>
	string ComponiStage()

		
	{
		string nome=" ";
		string tappa=" ";
		int temp=1;
		
		
		if (PlayerPrefs.GetInt("ChampionshipType")>0){
			
			if (lastLevel<7){
				nome="Rally of Italy Stage ";
			}
			if (lastLevel>6 && lastLevel<13){
				nome="Rally of Finland Stage ";
			}
			if (lastLevel>12 && lastLevel<19){
				nome="Rally of France Stage ";
			}
			if (lastLevel>18 && lastLevel<25){
				
				nome="Rally of Mexico Stage ";
			}
			if (lastLevel>24){
				nome="Rally of Wales Stage ";
				
			}
			
			for (int i=1;i<lastLevel;i++)
			{
				temp++;
				if (temp>6){
					temp=1;
				}
			}
		}
		
		if (PlayerPrefs.GetInt("ChampionshipType")==0){
			
			if (lastLevel<7){
				nome="Rally of Italy Stage ";
			}
			if (lastLevel>6 && lastLevel<13){
				nome="Rally of Finland Stage ";
			}
			if (lastLevel>12 && lastLevel<19){
				nome="Rally of France Stage ";
			}
			if (lastLevel>18 && lastLevel<25){
				
				nome="Rally of Mexico Stage ";
			}
			if (lastLevel>24){
				nome="Rally of Wales Stage ";
				
			}
			
			for (int i=1;i<lastLevel;i++)
			{
				temp++;
				if (temp>4){
					temp=1;
				}
			}
		}
		
		
		tappa=""+temp;
		
		string CurrentStage=nome+tappa;
		
		return CurrentStage;
	}
	/// <summary>
	/// Starts a type 0 championship without the car check or the points reset that NewJChamp
	/// performs.
	/// </summary>
	public void JSpecChamp(){
		PlayerPrefs.DeleteKey("StageComputed");
		PlayerPrefs.DeleteKey("RallyChampsDone");
		PlayerPrefs.SetInt("ChampionshipType",0);
		loadHandler.LivelloDaCaricare=1;
		Application.LoadLevel(34);
	}
	public void SSpecChamp(){
		PlayerPrefs.DeleteKey("StageComputed");
		PlayerPrefs.DeleteKey("RallyChampsDone");
		
		PlayerPrefs.SetInt("ChampionshipType",1);
		loadHandler.LivelloDaCaricare=1;
		Application.LoadLevel(34);
	}
	public void BSpecChamp(){
		PlayerPrefs.DeleteKey("StageComputed");
		PlayerPrefs.DeleteKey("RallyChampsDone");
		
		PlayerPrefs.SetInt("ChampionshipType",2);
		loadHandler.LivelloDaCaricare=1;
		Application.LoadLevel(34);
		
	}
	
	public void CloseChampType(){
		ChampionshipType.SetActive(false);
	}
	
	public void ReEditNames()
		
	{
		closeSettings();
		ProcessoNome.SetActive(true);
		
	}
	public void OnGoToGarage(){
		loadHandler.LivelloDaCaricare=32;
		Application.LoadLevel(34);
	}
	public void shutJSChamp(){
		needSChamp.SetActive(false);
		needJChamp.SetActive(false);
		needBChamp.SetActive(false);
		
	}
	public void OpenPalmares(){
		palmares.SetActive(true);
	}
	
	public void ClosePalmares(){
		palmares.SetActive(false);
	}
	
	
	/// <summary>
	/// Each of these four stores its own language code. Any saved code stops Start and
	/// ShutPanelName from opening the language panel.
	/// </summary>
	public void SetUk(){
		PlayerPrefs.SetInt("naviLanguage",0);
		ChoseLanguage.SetActive(false);
		confirmLanguage.SetActive(true);
	}
	public void SetIt(){
		PlayerPrefs.SetInt("naviLanguage",2);
		ChoseLanguage.SetActive(false);
		confirmLanguage.SetActive(true);
	}
	public void SetEs(){
		PlayerPrefs.SetInt("naviLanguage",1);
		ChoseLanguage.SetActive(false);
		confirmLanguage.SetActive(true);
	}
	public void SetPr(){
		PlayerPrefs.SetInt("naviLanguage",3);
		ChoseLanguage.SetActive(false);
		confirmLanguage.SetActive(true);
	}
	
	/// <summary>
	/// Resets the panel to its choice step for the next time it opens.
	/// </summary>
	public void ShutLanguageMenu(){
		confirmLanguage.SetActive(false);
		ChoseLanguage.SetActive(true);
		containerSetLanguage.SetActive(false);
	}
	
	public void OpenLanguageMenu(){
		containerSetLanguage.SetActive(true);
	}
	
}
