/*
 * Runs one timed stage, either as part of a championship or as an arcade run. At load, the saved
 * championship type sets the rival names, flags and base time. Totals are reset or restored from
 * PlayerPrefs, the current standing is laid out, and rival stage times are rolled. StartTiming
 * raises a flag at the start line, which Update turns into a time offset. A layer-8 trigger at the
 * finish then computes the player's time, saves it in slot 9 of the tempiStage and tempiAccum
 * arrays, and opens the result panels through delayed coroutines. In arcade mode it instead pays a
 * reward against targetTime and keeps a per-level best that StageArcade reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GestoreCampionato : MonoBehaviour {
	
	public int levelToLoad;
	
	/// <summary>
	/// Running championship totals per driver: slots 0–8 are the rivals and slot 9 is the player.
	/// They persist between stages under the "tempiAccum" key.
	/// </summary>
	public float[] tempiAccum;
	
	public int[] punteggi;
	
	/// <summary>
	/// Base rival stage time. Start raises it by 20% for type 0 and cuts it by 10% for type 2, so
	/// 100 becomes 120 or 90.
	/// </summary>
	public float tempoObiettivo;

	/// <summary>
	/// Spread per rival: rival i's stage time is tempoObiettivo plus pesiPiloti[i] times a random
	/// value between 0 and 1.
	/// </summary>
	public float[] pesiPiloti;
	int thisStage;
	/// <summary>
	/// Times for this stage, indexed like tempiAccum and persisted under "tempiStage", so a reload
	/// or classificaSin can read them back.
	/// </summary>
	public float[] tempiStage;

	public string UltimoTempo;
	public string TempoAccumulato;
	public UILabel[] Piloti;
	string[] nomiPiloti;

	int[] Bandiere;
	public UISprite[] BandiereSpr;
	public UISprite[] BandiereSprDopo;
	public GameObject[] posizioni;

	public UILabel[] posizione;

	StartTiming StartTimingCo;

	public GameObject StartTiming;

	float offset;
	/// <summary>
	/// Seconds from the start-line crossing to the finish trigger. It is the level-load time minus
	/// offset.
	/// </summary>
	float PlayerTime;
	public bool EndRace;
	public GameObject[] posizioniDopo;

	public UILabel[] posizioniDopoNum;
	public UILabel[] PilotiEnd;
	public UILabel[] TempiAccumulatiFinali;
	string[] nomiPilotiEnd;

	public GameObject UIRootFine;

	float tempoFatto;
	float tempoAddizio;
	/// <summary>
	/// Keeps Update from rebuilding the aggregate standing after the first frame.
	/// </summary>
	bool classificaChiamata;
	/// <summary>
	/// While false, the next CambiaClass switches to the single-stage standing.
	/// </summary>
	bool qualeMostrare;

	public UILabel Standing;
	public GameObject StandingGroup;

	public GameObject GameRoot;

	public UILabel mostraTempoInit;

	public GameObject ArcadeRoot;

	public UILabel prize;
	public UILabel money;

	public float targetTime;

	public UILabel yourTimeLb;
	public UILabel targetTimeLb;

	public GameObject pass;
	public GameObject fail;

	/// <summary>
	/// The reward paid in arcade mode when the target time is missed.
	/// </summary>
	int Losereward = 250;

	public int Winreward;

	public GameObject preRootClassific;
	public GameObject prevAggre;


	private const string myInterstitials = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";  

	void Start () {

		if(PlayerPrefs.GetInt("ChampionshipType") == 0)
		{
			tempoObiettivo = tempoObiettivo + (tempoObiettivo * 0.2f);
		}
		
		if(PlayerPrefs.GetInt("ChampionshipType") == 2)
		{
			tempoObiettivo = tempoObiettivo - (tempoObiettivo * 0.1f);
		}


		// The interstitial is loaded up front so that adTime can show it a few seconds after the
		// finish.
		SA.Common.Pattern.Singleton<AndroidAdMobController>.Instance.Init(myInterstitials); 

		AndroidAdMob.Client.SetInterstisialsUnitID(myInterstitials);
		
		AndroidAdMob.Client.LoadInterstitialAd();

		StartTimingCo = StartTiming.GetComponent<StartTiming>();
		// Rank per driver, counted as the number of drivers with a strictly lower total. Tied
		// drivers share a rank.
		int[] offsetPosizione = new int[10];

		if(PlayerPrefs.GetInt("ChampionshipType") == 1)
		{
			// Each field puts the player's saved name and flag last, which makes index 9 the
			// player everywhere below. Only types 0, 1 and 2 fill these arrays.
			nomiPiloti = new string[] {"HODZIER", "NEUFELLE", "TIKNELSEN", "LADDOM", "SOLIDO", "KATTVELA", "PORTELLI", "TAKAM", "REEKEN", PlayerPrefs.GetString("nome")};
			Bandiere = new int[] {27, 6, 55, 56, 25, 26, 39, 23, 28, PlayerPrefs.GetInt("DriverFlag")};
		}
		if(PlayerPrefs.GetInt("ChampionshipType") == 2)
		{
			nomiPiloti = new string[] {"MAC RAI", "TAUVONEN", "BENTEGA", "TROPPH", "TRESTO", "BOIDUS", "NIMGOT", "VENDES", "PUCHS", PlayerPrefs.GetString("nome")};
			Bandiere = new int[] {28, 26, 39, 67, 76, 27, 6, 61, 9, PlayerPrefs.GetInt("DriverFlag")};
		}
		if(PlayerPrefs.GetInt("ChampionshipType") == 0)
		{
			nomiPiloti = new string[] {"ARIOLIS", "BASTION", "FLAMES", "SANIEZ", "BERGQVIST", "SORENBERG", "ROHTZ", "AL QALIFA", "ROPKA", PlayerPrefs.GetString("nome")};
			Bandiere = new int[] {27, 39, 28, 25, 67, 55, 19, 1, 59, PlayerPrefs.GetInt("DriverFlag")};
		}
		// The build index serves as the stage number. It is compared with StageComputed and with
		// the championship opening levels.
		thisStage = Application.loadedLevel;




		if(!StageArcade.ArcadeMode)
		{
			PlayerPrefs.DeleteKey("noHack");
		
			// Levels 1, 7, 13, 19 and 25 open a championship, so the totals start from zero there.
			if(thisStage == 1 || thisStage == 7 || thisStage == 13 || thisStage == 19 || thisStage == 25)
			{
				tempiAccum = new float[10];
				PlayerPrefsX.SetFloatArray("tempiAccum", tempiAccum);
				// Resetting StageComputed lets this stage's rival times be generated below, on a
				// retry too, since thisStage must exceed StageComputed.
				PlayerPrefs.SetInt("StageComputed", thisStage - 1);

			}else{
				tempiAccum = PlayerPrefsX.GetFloatArray("tempiAccum");
			}
		
		
			for(int i = 0; i < Piloti.Length; i++)
			{
				Piloti[i].text = nomiPiloti[i] + " " + FormatTime(tempiAccum[i]);
				PilotiEnd[i].text = nomiPiloti[i];
				BandiereSpr[i].spriteName = Bandiere[i].ToString();
				BandiereSprDopo[i].spriteName = Bandiere[i].ToString();
			}
		
			// Example: totals 100, 90 and 110 give ranks 1, 0 and 2, which are shown as positions
			// 2, 1 and 3.
			for (int i = 0; i < Piloti.Length; i++)
			{
				if(tempiAccum[0] > tempiAccum[i])
				{
					offsetPosizione[0]++;
				}
				if(tempiAccum[1] > tempiAccum[i])
				{
					offsetPosizione[1]++;
				}
				if(tempiAccum[2] > tempiAccum[i])
				{
					offsetPosizione[2]++;
				}
				if(tempiAccum[3] > tempiAccum[i])
				{
					offsetPosizione[3]++;
				}
				if(tempiAccum[4] > tempiAccum[i])
				{
					offsetPosizione[4]++;
				}
				if(tempiAccum[5] > tempiAccum[i])
				{
					offsetPosizione[5]++;
				}
				if(tempiAccum[6] > tempiAccum[i])
				{
					offsetPosizione[6]++;
				}
				if(tempiAccum[7] > tempiAccum[i])
				{
					offsetPosizione[7]++;
				}
				if(tempiAccum[8] > tempiAccum[i])
				{
					offsetPosizione[8]++;
				}
				if(tempiAccum[9] > tempiAccum[i])
				{
					offsetPosizione[9]++;
				}
			}
		
			//per evitare che la prima posizione vada a finire in fondo
		
			if(tempiAccum[1] == 0)
			{
				// On an opening stage all totals are zero, so every count would be 0 and every row
				// would sit at the same spot. Identity order spreads the rows out instead.
				offsetPosizione = new int [] {0,1,2,3,4,5,6,7,8,9};
			}
		
			for(int i = 0; i < posizioni.Length; i++)
			{
				// Each rank moves its row 500 units along x, so rank 3 sits at x = 1500. The label
				// shows rank + 1.
				posizioni[i].transform.localPosition = new Vector3(offsetPosizione[i] * 500, posizioni[i].transform.localPosition.y, posizioni[i].transform.localPosition.z);
				posizione[i].text = (offsetPosizione[i] + 1) + "";
			}
		
		
			// Rival times are rolled only once per stage: after the finish, StageComputed holds
			// this level, so a reload with Ripeti reuses the saved totals and tempiStage instead
			// of adding new times, and takes the player's last time out of the saved total.
			if(thisStage > PlayerPrefs.GetInt("StageComputed"))
			{
				// The loop stops before the last slot, so the player's time is never rolled.
				// UltimoTempo and TempoAccumulato end up holding the last rival's values.
				for(int i = 0; i < tempiStage.Length - 1; i++)
				{
					tempiStage[i] = tempoObiettivo + (pesiPiloti[i] * UnityEngine.Random.value);
					tempiAccum[i] = tempiAccum[i] + tempiStage[i];
			
					TempoAccumulato = FormatTime(tempiAccum[i]);
					UltimoTempo = FormatTime(tempiStage[i]);
			
					PlayerPrefsX.SetFloatArray("tempiStage", tempiStage);
				}
			}else{
				tempiStage = PlayerPrefsX.GetFloatArray("tempiStage");
				// Example: a saved total of 300 that includes a previous time of 100 drops to 200.
				// A new finish of 95 then brings it to 295.
				tempiAccum[9] -= tempiStage[9];
			}


		}else{
			// Arcade runs have no championship, so the standing panels are hidden.
			preRootClassific.SetActive(false);
			prevAggre.SetActive(false);
		}

}
	
	void Update () {
		
		// The flag is cleared after it is read, so offset is captured once per start crossing.
		if(StartTimingCo.TimeStart)
		{
			offset = Time.timeSinceLevelLoad;
			StartTimingCo.TimeStart = false;
		}
		
		// The aggregate standings are built a single time, on the first frame after a championship
		// finish.
		if(EndRace && !classificaChiamata && !StageArcade.ArcadeMode)
		{
			classifica();
			classificaChiamata = true;
		}




}



	

	/// <summary>
	/// Shows the interstitial loaded in Start three seconds after the finish.
	/// </summary>
	IEnumerator adTime()
	{
		yield return new WaitForSeconds(3);
		AndroidAdMob.Client.ShowInterstitialAd(); 
	}
	void OnTriggerEnter(Collider Other)
	{
		// Layer 8 is the same layer StartTiming reacts to. Once EndRace is set, later entries are
		// ignored.
		if(Other.gameObject.layer == 8 && EndRace == false)
		{
			StartCoroutine(adTime());
			if(!StageArcade.ArcadeMode)
			{
			UIRootFine.SetActive(true);
			// If the start line was never crossed, offset is still 0 and the time counts from
			// level load.
			PlayerTime = Time.timeSinceLevelLoad - offset;
			tempiStage[9] = PlayerTime;
			PlayerPrefsX.SetFloatArray("tempiStage", tempiStage);
			mostraTempoInit.text = "Stage completed in: " + FormatTime(PlayerTime);

			tempiAccum[9] += tempiStage[9];

			PlayerPrefs.SetInt("StageComputed", Application.loadedLevel);
			PlayerPrefsX.SetFloatArray("tempiAccum", tempiAccum);
			StartCoroutine(RitardaElementiUI());

			PlayerPrefs.SetInt("AutoUsata", PlayerPrefs.GetInt("SelectedCar"));
			EndRace = true;

			// The stage counts as won only if no rival beat the player. A tie with a rival still
			// counts as a win.
			bool overall = true;
			for(int i = 0; i < tempiStage.Length - 1; i++)
			{
				if(PlayerTime > tempiStage[i])
				{
					overall = false;
				}
			}

			if(overall)
			{
				PlayerPrefs.SetInt("stageswon", PlayerPrefs.GetInt("stageswon") + 1);
			}
			PlayerPrefs.SetInt("stagemade", PlayerPrefs.GetInt("stagemade") + 1);

			}else{

				PlayerTime = Time.timeSinceLevelLoad - offset;
				EndRace = true;
			
			string lea = "c" + Application.loadedLevel;
				// The leaderboard id is "c" plus the level. The score is in milliseconds, so
				// 83.4567 s is submitted as 83456.
				SA.Common.Pattern.Singleton<GooglePlayManager>.Instance.SubmitScore(lea, (long)(PlayerTime * 1000));
			
			targetTimeLb.text = "Target time: " + FormatTime(targetTime);
			yourTimeLb.text = "Your time: " + FormatTime(PlayerTime);

				StartCoroutine(RitardaElementiUIArc());

			
			ArcadeRoot.SetActive(true);
			
			// Only a strictly lower time earns Winreward. Either reward is added to the "sghei"
			// balance before the balance is shown.
			if(PlayerTime < targetTime)
			{
					StartCoroutine(RitardaPass());
				prize.text = Winreward + "";
					PlayerPrefs.SetInt("sghei", PlayerPrefs.GetInt("sghei") + Winreward);
			}else{
					StartCoroutine(RitardaFail());
				prize.text = Losereward + "";
					PlayerPrefs.SetInt("sghei", PlayerPrefs.GetInt("sghei") + Losereward);
			}


			string time = "Time" + Application.loadedLevel;

			money.text = PlayerPrefs.GetInt("sghei") + "";

			// Seeding 999 seconds lets the first finish become the stored best.
			if(!PlayerPrefs.HasKey(time))
			{
				PlayerPrefs.SetFloat(time, 999);
			}
			if(PlayerTime < PlayerPrefs.GetFloat(time))
			{
				PlayerPrefs.SetFloat(time, PlayerTime);
			}
			Debug.Log(time + " e " + PlayerPrefs.GetFloat(time));
			}

		}

		

	}

	/// <summary>
	/// Hides the driving UI after 0.1 s, then shows the standing group 4 s after the finish.
	/// </summary>
	IEnumerator RitardaElementiUI()
	{
		yield return new WaitForSeconds(0.1f);

		GameRoot.SetActive(false);
		yield return new WaitForSeconds(3.9f);
		StandingGroup.SetActive(true);
	}

	IEnumerator RitardaElementiUIArc()
	{
		yield return new WaitForSeconds(0.1f);
		GameRoot.SetActive(false);

	}
	
	/// <summary>
	/// Pass and fail panels appear three seconds after the finish, alongside the ad.
	/// </summary>
	IEnumerator RitardaPass()
	{

		yield return new WaitForSeconds(3);
		pass.SetActive(true);
	}
	
	IEnumerator RitardaFail()
	{
		yield return new WaitForSeconds(3);
		fail.SetActive(true);
	}

	/// <summary>
	/// Builds minutes:seconds:milliseconds with truncation, so 83.4567 becomes "01:23:456".
	/// Negative times would format with minus signs.
	/// </summary>
	string FormatTime(float time)
	{
		int intTime = (int)time;
		int minutes = intTime / 60;
		int seconds = intTime % 60;
		int fraction = (int)(time * 1000);
		fraction = fraction % 1000;
		
		string timeText = String.Format ("{0:00}:{1:00}:{2:000}", minutes, seconds, fraction);

		
		return timeText;
		
	}

	/// <summary>
	/// Reloading the same level makes Start find StageComputed equal to this stage, so the rolled
	/// rival times are reused.
	/// </summary>
	public void Ripeti()
	{
		Application.LoadLevel(Application.loadedLevel);
	}

	/// <summary>
	/// Ranks by the totals saved in PlayerPrefs at the finish. Each row's y is 400 minus 60 per
	/// rank, so rank 0 sits at 400 and rank 9 at −140.
	/// </summary>
	void classifica()
	{
		int[] offsetPosizione = new int[10];
		
		
		tempiAccum = PlayerPrefsX.GetFloatArray("tempiAccum");
		
		for (int i = 0; i < Piloti.Length; i++)
		{
			if(tempiAccum[0] > tempiAccum[i])
			{
				offsetPosizione[0]++;
			}
			if(tempiAccum[1] > tempiAccum[i])
			{
				offsetPosizione[1]++;
			}
			if(tempiAccum[2] > tempiAccum[i])
			{
				offsetPosizione[2]++;
			}
			if(tempiAccum[3] > tempiAccum[i])
			{
				offsetPosizione[3]++;
			}
			if(tempiAccum[4] > tempiAccum[i])
			{
				offsetPosizione[4]++;
			}
			if(tempiAccum[5] > tempiAccum[i])
			{
				offsetPosizione[5]++;
			}
			if(tempiAccum[6] > tempiAccum[i])
			{
				offsetPosizione[6]++;
			}
			if(tempiAccum[7] > tempiAccum[i])
			{
				offsetPosizione[7]++;
			}
			if(tempiAccum[8] > tempiAccum[i])
			{
				offsetPosizione[8]++;
			}
			if(tempiAccum[9] > tempiAccum[i])
			{
				offsetPosizione[9]++;
			}
		}
		
		for(int i = 0; i < posizioniDopo.Length; i++)
		{
			posizioniDopo[i].transform.localPosition = new Vector3(posizioniDopo[i].transform.localPosition.x, 400 - offsetPosizione[i] * 60, posizioniDopo[i].transform.localPosition.z);
			posizioniDopoNum[i].text = (offsetPosizione[i] + 1) + "";
			TempiAccumulatiFinali[i].text = FormatTime(tempiAccum[i]);
		}
	}

	/// <summary>
	/// Same ranking as classifica, but on this stage's times, with the player's measured time
	/// placed in slot 9.
	/// </summary>
	void classificaSin()
	{
		int[] offsetPosizione = new int[10];
		
		

		tempiStage = PlayerPrefsX.GetFloatArray("tempiStage");
		
		tempiStage[9] = PlayerTime;
		for (int i = 0; i < Piloti.Length; i++)
		{
			if(tempiStage[0] > tempiStage[i])
			{
				offsetPosizione[0]++;
			}
			if(tempiStage[1] > tempiStage[i])
			{
				offsetPosizione[1]++;
			}
			if(tempiStage[2] > tempiStage[i])
			{
				offsetPosizione[2]++;
			}
			if(tempiStage[3] > tempiStage[i])
			{
				offsetPosizione[3]++;
			}
			if(tempiStage[4] > tempiStage[i])
			{
				offsetPosizione[4]++;
			}
			if(tempiStage[5] > tempiStage[i])
			{
				offsetPosizione[5]++;
			}
			if(tempiStage[6] > tempiStage[i])
			{
				offsetPosizione[6]++;
			}
			if(tempiStage[7] > tempiStage[i])
			{
				offsetPosizione[7]++;
			}
			if(tempiStage[8] > tempiStage[i])
			{
				offsetPosizione[8]++;
			}
			if(tempiStage[9] > tempiStage[i])
			{
				offsetPosizione[9]++;
			}
		}
		for(int i = 0; i < posizioniDopo.Length; i++)
		{
			posizioniDopo[i].transform.localPosition = new Vector3(posizioniDopo[i].transform.localPosition.x, 400 - offsetPosizione[i] * 60, posizioniDopo[i].transform.localPosition.z);
			posizioniDopoNum[i].text = (offsetPosizione[i] + 1) + "";
			TempiAccumulatiFinali[i].text = FormatTime(tempiStage[i]);
		}
	}


	/// <summary>
	/// The first call shows the single-stage standing and each later call swaps, with the label
	/// naming what is shown.
	/// </summary>
	public void CambiaClass()
	{
		if(!qualeMostrare)
		{
			Standing.text = "This stage";
			classificaSin();
			qualeMostrare = true;
		}else{
			Standing.text = "Aggregate";
			classifica();
			qualeMostrare = false;
		}
	}
	
	
	/// <summary>
	/// Scene 34 is the loading scene, and loadHandler.LivelloDaCaricare names its destination. For
	/// type 0, finishing level 4, 10, 16 or 22 sends the player to 31 instead of levelToLoad.
	/// </summary>
	public void CaricaProssimoLiv()
	{
		loadHandler.LivelloDaCaricare = levelToLoad;
		Application.LoadLevel(34);


		if(PlayerPrefs.GetInt("ChampionshipType") == 0)
		{
			if(Application.loadedLevel == 4 || Application.loadedLevel == 10 || Application.loadedLevel == 16 || Application.loadedLevel == 22)
			{
				loadHandler.LivelloDaCaricare = 31;
			}

			Application.LoadLevel(34);
		}

	}

	/// <summary>
	/// Returns through the loading scene to level 33.
	/// </summary>
	public void CaricaMenuArcade()
	{
		loadHandler.LivelloDaCaricare = 33;
		Application.LoadLevel(34);
	}


	/// <summary>
	/// Returns through the loading scene to level 0.
	/// </summary>
	public void CaricaMenu()
	{
		loadHandler.LivelloDaCaricare = 0;
		Application.LoadLevel(34);
	}
	

}
