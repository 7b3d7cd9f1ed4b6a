/*
 * Shows a rally's result screens one step at a time and updates the saved championship state.
 * Start reads the saved accumulated times, ranks the ten drivers (index 9 is the player), fills
 * the per-rally table, adds the awarded points to the saved totals and raises the saved rally
 * counter by one. Each later ShowProgressive call moves one step on: rally points, overall
 * standings, the rally payout, then either the next rally or the final prize screen. The later
 * steps reuse pos, PlayerPos, nomiPiloti, Bandiere and puntiAccum from Start, so Start must run
 * first.
 */
using UnityEngine;

public class ClassificheFinali : MonoBehaviour {
	/// <summary>
	/// Accumulated times per driver, index-aligned with nomiPiloti and Bandiere.
	/// </summary>
	float[] tempiFinali;
	public UILabel[] nomi;
	public UILabel[] tempiString;
	public UISprite[] bandiere;
	
	/// <summary>
	/// pos[j] is how many drivers have a strictly smaller time than driver j, which is driver j's
	/// zero-based place.
	/// </summary>
	int[] pos;
	public int PlayerPos;
	string[] nomiPiloti;
	int[] puntiAssegnati;
	int[] puntiAiPiloti;
	int[] Bandiere;
	
	public UILabel didascalia;
	
	int[] puntiAccum;
	
	/// <summary>
	/// Counts ShowProgressive calls; its value picks which screen step runs.
	/// </summary>
	int showedOne;
	
	public GameObject[] roots;
	
	int RallyDone;
	
	public UILabel rallyOf;
	public UILabel pointsOf;
	public UILabel paycheckOf;
	public UILabel positionEnd;
	public UILabel posSuff;
	public UILabel sgheiLb;
	int sghei;
	public UILabel premioLb;
	int premio;
	
	public AudioClip Swhosh;
	AudioSource SwhoshSc;
	
	public int sgheiFinal;
	public UILabel sgheiLbFinal;
	public UILabel premioLbFinal;
	int premioFinal;
	public UILabel paycheckOfFinal;
	public UILabel positionEndFinal;
	public UILabel posStuffFinale;
	
	// Use this for initialization
	void Start () {
		SwhoshSc=gameObject.AddComponent<AudioSource>();
		SwhoshSc.clip=Swhosh;
		SwhoshSc.loop=false;
		SwhoshSc.playOnAwake=false;
		
		sghei=PlayerPrefs.GetInt("sghei");
		sgheiLb.text=sghei.ToString();
		
		// Start runs before the counter is raised, so 0 here means the first rally of the season.
		if(PlayerPrefs.GetInt("RallyChampsDone")==0){
			rallyOf.text="Rally of Italy Standings";
		}
		
		if(PlayerPrefs.GetInt("RallyChampsDone")==1){
			rallyOf.text="Rally of Finland Standings";
		}
		
		if(PlayerPrefs.GetInt("RallyChampsDone")==2){
			rallyOf.text="Rally of France Standings";
		}
		
		if(PlayerPrefs.GetInt("RallyChampsDone")==3){
			rallyOf.text="Rally of Mexico Standings";
		}
		
		if(PlayerPrefs.GetInt("RallyChampsDone")==4){
			rallyOf.text="Rally of Wales Standings";
		}
		
		// The array's length comes from PlayerPrefs, and it needs at least as many entries as
		// tempiFinali for the addition below.
		puntiAccum=PlayerPrefsX.GetIntArray("PuntiPiloti");
		
		puntiAiPiloti=new int[10];
		// Points by zero-based place: first place gets 25 and tenth gets 0.
		puntiAssegnati=new int[]{25,18,15,12,10,8,6,4,2,0};
		
		pos=new int[10];
		tempiFinali=PlayerPrefsX.GetFloatArray("tempiAccum");
		
		if(PlayerPrefs.GetInt("ChampionshipType")==2){
		// The player's saved name and flag always go last, so index 9 is the player in every
		// championship type.
		nomiPiloti=new string[]{"MAC RAI","TAUVONEN","BENTEGA","TROPPH","TRESTO","BOIDUS","NIMGOT","VENDES","PUCHS",PlayerPrefs.GetString("nome")};
		Bandiere=new int[]{28,26,39,67,76,27,6,61,9,PlayerPrefs.GetInt("DriverFlag")};
		}
		
		if(PlayerPrefs.GetInt("ChampionshipType")==1){
		nomiPiloti=new string[]{"HODZIER","NEUFELLE","TIKNELSEN","LADDOM","SOLIDO","KATTVELA","PORTELLI","TAKAM","REEKEN",PlayerPrefs.GetString("nome")};
		Bandiere=new int[]{27,6,55,56,25,26,39,23,28,PlayerPrefs.GetInt("DriverFlag")};
		}
		
		if(PlayerPrefs.GetInt("ChampionshipType")==0){
		nomiPiloti=new string[]{"ARIOLIS","BASTION","FLAMES","SANIEZ","BERGQVIST","SORENBERG","ROHTZ","AL QALIFA","ROPKA",PlayerPrefs.GetString("nome")};
		Bandiere=new int[]{27,39,28,25,67,55,19,1,59,PlayerPrefs.GetInt("DriverFlag")};
		}
		
		// Each driver's place is the number of strictly faster drivers. For example, times {100,
		// 90, 100} give places {1, 0, 1}, so tied drivers share a place. The fixed indices 0 to 9
		// need at least ten saved times.
		for(int i=0;i<tempiFinali.Length;i++){
				if(tempiFinali[0]>tempiFinali[i]){pos[0]+=1;}
				if(tempiFinali[1]>tempiFinali[i]){pos[1]+=1;}
				if(tempiFinali[2]>tempiFinali[i]){pos[2]+=1;}
				if(tempiFinali[3]>tempiFinali[i]){pos[3]+=1;}
				if(tempiFinali[4]>tempiFinali[i]){pos[4]+=1;}
				if(tempiFinali[5]>tempiFinali[i]){pos[5]+=1;}
				if(tempiFinali[6]>tempiFinali[i]){pos[6]+=1;}
				if(tempiFinali[7]>tempiFinali[i]){pos[7]+=1;}
				if(tempiFinali[8]>tempiFinali[i]){pos[8]+=1;}
				if(tempiFinali[9]>tempiFinali[i]){pos[9]+=1;}
			}
		
		// Row i of the table gets the driver whose place equals i, and that driver is credited the
		// points for place i.
		for(int i=0;i<pos.Length;i++){
			for(int j=0;j<pos.Length;j++){
				if(i==pos[j]){
					tempiString[i].text=FormatTime(tempiFinali[j]);
					nomi[i].text=nomiPiloti[j];
					bandiere[i].spriteName=Bandiere[j].ToString();
					puntiAiPiloti[j]=puntiAssegnati[i];
				}
			}
		}
		
		// Adds this rally's points to each driver's saved total, matched by driver index.
		for(int i=0;i<tempiFinali.Length;i++){
				puntiAccum[i]+=puntiAiPiloti[i];
			}
		
		PlayerPrefsX.SetIntArray("PuntiPiloti",puntiAccum);
		
		// The player is index 9, and pos is zero-based, so adding 1 gives a place from 1 to 10.
		PlayerPos=pos[9]+1;
		
		//Modifico il numero di gare che ho fatto finora
		
		RallyDone=1+PlayerPrefs.GetInt("RallyChampsDone");
		
		// The raised value is what ShowPoints, ShowPay and GoToNext test, which is why their
		// checks run one higher than Start's.
		PlayerPrefs.SetInt("RallyChampsDone",RallyDone);
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Formats the time as minutes, seconds and milliseconds. For example, 83.4567 gives 83 whole
	/// seconds, which is 1 minute 23 seconds, and (int)(83456.7) % 1000 gives 456, so the text is
	/// "01:23:456".
	/// </summary>
	string FormatTime(float time){
    int intTime = (int)time;
    int minutes = intTime / 60;
    int seconds = intTime % 60;

    int fraction = (int)(time * 1000);
    fraction = fraction % 1000;

    string timeText = string.Format ("{0:00}:{1:00}:{2:000}",minutes, seconds, fraction);
    return timeText;
    }
    
    /// <summary>
    /// Only the time column changes. Because rows are ordered by place, row i shows the points for
    /// place i, and the names and flags set by Start stay in place.
    /// </summary>
    void ShowPoints(){
    	if(PlayerPrefs.GetInt("RallyChampsDone")==1){
    	didascalia.text="Rally of Italy Points";
    	}
    	if(PlayerPrefs.GetInt("RallyChampsDone")==2){
    	didascalia.text="Rally of Finland Points";
    	}
    	if(PlayerPrefs.GetInt("RallyChampsDone")==3){
    	didascalia.text="Rally of France Points";
    	}
    	if(PlayerPrefs.GetInt("RallyChampsDone")==4){
    	didascalia.text="Rally of Mexico Points";
    	}
    	if(PlayerPrefs.GetInt("RallyChampsDone")==5){
    	didascalia.text="Rally of Wales Points";
    	}
    	for(int i=0;i<tempiString.Length;i++){
    		tempiString[i].text=puntiAssegnati[i].ToString();
    	}
    }
    
    void ShowOverall(){
    	
    	// position[j] counts drivers with strictly more points, which makes it the zero-based
    	// overall rank; it is Start's scheme in reverse order.
    	int[] position=new int[10];
    	didascalia.text="Overall Standings";
    	
    	// These are the totals saved in Start, so they already include this rally.
    	int[] punti=PlayerPrefsX.GetIntArray("PuntiPiloti");
    	
    	for(int i=0;i<punti.Length;i++){
				if(punti[0]<punti[i]){position[0]+=1;}
				if(punti[1]<punti[i]){position[1]+=1;}
				if(punti[2]<punti[i]){position[2]+=1;}
				if(punti[3]<punti[i]){position[3]+=1;}
				if(punti[4]<punti[i]){position[4]+=1;}
				if(punti[5]<punti[i]){position[5]+=1;}
				if(punti[6]<punti[i]){position[6]+=1;}
				if(punti[7]<punti[i]){position[7]+=1;}
				if(punti[8]<punti[i]){position[8]+=1;}
				if(punti[9]<punti[i]){position[9]+=1;}
			}
		
		for(int i=0;i<pos.Length;i++){
			for(int j=0;j<pos.Length;j++){
				if(i==position[j]){
					tempiString[i].text=punti[j].ToString();
					nomi[i].text=nomiPiloti[j];
					bandiere[i].spriteName=Bandiere[j].ToString();
				}
			}
		}
    }
    
    /// <summary>
    /// Each call advances one step. From the fifth call on, showedOne matches no branch, so nothing
    /// more happens.
    /// </summary>
    public void ShowProgressive(){
    	showedOne+=1;
    	if(showedOne==1){
    		ShowPoints();
    	}
    	
    	if(showedOne==2){
    		ShowOverall();
    	}
    	
    	if(showedOne==3){
    		ShowPay();
    	}
    	
    	if(showedOne==4){
    		GoToNext();
    	}
    }
    
    void ShowPay(){
    	SwhoshSc.Play();
    	
    	// Hides the standings panel and shows the payout panel.
    	roots[0].SetActive(false);
    	roots[1].SetActive(true);
    	
    	if(PlayerPrefs.GetInt("RallyChampsDone")==1){
    	paycheckOf.text="Rally of Italy - Reward";
    	}
    	if(PlayerPrefs.GetInt("RallyChampsDone")==2){
    	paycheckOf.text="Rally of Finland - Reward";
    	}
    	if(PlayerPrefs.GetInt("RallyChampsDone")==3){
    	paycheckOf.text="Rally of France - Reward";
    	}
    	if(PlayerPrefs.GetInt("RallyChampsDone")==4){
    	paycheckOf.text="Rally of Mexico - Reward";
    	}
    	if(PlayerPrefs.GetInt("RallyChampsDone")==5){
    	paycheckOf.text="Rally of Wales - Reward";
    	}
    	
    	positionEnd.text=PlayerPos.ToString();
    	
    	if(PlayerPos==1){
    	posSuff.text="st";
    	}
    	
    	else if(PlayerPos==2){
    	posSuff.text="nd";
    	}
    	
    	else if(PlayerPos==3){
    	posSuff.text="rd";
    	}
    	
    	else{
    	posSuff.text="th";
    	}
    	
    	// The payout is (11 - place) times a per-type rate. For example, third place in type 1
    	// gives 8 × 1500 = 12000. This first line sets the rate for any type not matched below.
    	premio=(11-PlayerPos)*1500;
    	
    	if(PlayerPrefs.GetInt("ChampionshipType")==1){
        premio=(11-PlayerPos)*1500;
        }
        
        if(PlayerPrefs.GetInt("ChampionshipType")==0){
        premio=(11-PlayerPos)*750;
        }
        
        if(PlayerPrefs.GetInt("ChampionshipType")==2){
        premio=(11-PlayerPos)*1950;
        }
    	
    	premioLb.text=premio.ToString();
    	
    	// Only the label shows the new balance here; GoToNext is what stores it.
    	sgheiLb.text=(sghei+premio).ToString();
    }
    
    void GoToNext(){
    	
    	// The payout is stored only while the noHack key is absent, and setting the key stops a
    	// repeated call from crediting it again.
    	if(!PlayerPrefs.HasKey("noHack")){
    	PlayerPrefs.SetInt("sghei",sghei+premio);
    	PlayerPrefs.SetInt("noHack",1);
    	}
    	
    	//Se ho completato una gara carico la prossima,altrimenti schermata finale!
    	
    	if(PlayerPrefs.GetInt("RallyChampsDone")==1){
    		// Each branch stores the next level in loadHandler.LivelloDaCaricare and then loads
    		// scene 34.
    		loadHandler.LivelloDaCaricare=7;
    		Application.LoadLevel(34);
    	}
    	
    	if(PlayerPrefs.GetInt("RallyChampsDone")==2){
    		loadHandler.LivelloDaCaricare=13;
    		Application.LoadLevel(34);
    	}
    	
    	if(PlayerPrefs.GetInt("RallyChampsDone")==3){
    		loadHandler.LivelloDaCaricare=19;
    		Application.LoadLevel(34);
    	}
    	
    	if(PlayerPrefs.GetInt("RallyChampsDone")==4){
    		// Championship type 0 ends after four rallies, while the other types go on to a fifth.
    		if(PlayerPrefs.GetInt("ChampionshipType")>0){
    		loadHandler.LivelloDaCaricare=25;
    		Application.LoadLevel(34);
    		}else{
    		ShowFinalPrize();
    		}
    	}
    	
    	if(PlayerPrefs.GetInt("RallyChampsDone")==5){
    		ShowFinalPrize();
    	}
    }
    
    void ShowFinalPrize(){
    	SwhoshSc.Play();
    	roots[0].SetActive(false);
    	roots[1].SetActive(false);
    	roots[2].SetActive(true);
    	
    	int position=1;
    	// The final place is 1 plus the number of drivers with more points than the player (index
    	// 9), so a tie gives the player the better place.
    	for(int i=0;i<puntiAccum.Length;i++){
    		if(puntiAccum[i]>puntiAccum[9]){
    			position+=1;
    		}
    	}
    	
    	paycheckOfFinal.text="Season completed!";
    	
    	positionEndFinal.text=position.ToString();
    	
    	if(position==1){
    	posStuffFinale.text="st";
    	
    	// The win counter for the current championship type goes up only on first place.
    	if(PlayerPrefs.GetInt("ChampionshipType")==0){
		PlayerPrefs.SetInt("jspecwon",PlayerPrefs.GetInt("jspecwon")+1);
		}
				
		if(PlayerPrefs.GetInt("ChampionshipType")==1){
		PlayerPrefs.SetInt("sspecwon",PlayerPrefs.GetInt("sspecwon")+1);
		}
				
		if(PlayerPrefs.GetInt("ChampionshipType")==2){
		PlayerPrefs.SetInt("bspecwon",PlayerPrefs.GetInt("bspecwon")+1);
		}
    	}
    	
    	else if(position==2){
    	posStuffFinale.text="nd";
    	}
    	
    	else if(position==3){
    	posStuffFinale.text="rd";
    	}
    	
    	else{
    	posStuffFinale.text="th";
    	}
    	
    	// The final prize uses the same (11 - place) scheme. For example, first place in type 2
    	// gives 10 × 3900 = 39000. For any other type, premioFinal stays 0.
    	if(PlayerPrefs.GetInt("ChampionshipType")==1){
        premioFinal=(11-position)*3500;
        }
        
        if(PlayerPrefs.GetInt("ChampionshipType")==0){
        premioFinal=(11-position)*2000;
        }
        
        if(PlayerPrefs.GetInt("ChampionshipType")==2){
        premioFinal=(11-position)*3900;
        }
        
        premioLbFinal.text=premioFinal.ToString();
        
        // The balance read here already includes this rally's payout when GoToNext stored it.
        sgheiLbFinal.text=(PlayerPrefs.GetInt("sghei")+premioFinal).ToString();
    }
    
    public void CampionatoFinito(){
    	
    	// Credits the final prize. Deleting the counter makes the next season's GetInt read return
    	// the default 0, so it starts again from the first rally.
    	PlayerPrefs.SetInt("sghei",PlayerPrefs.GetInt("sghei")+premioFinal);
    	
    	PlayerPrefs.DeleteKey("StageComputed");
    	PlayerPrefs.DeleteKey("RallyChampsDone");
    	
    	loadHandler.LivelloDaCaricare=0;
		Application.LoadLevel(34);
    }
    
}
