/*
 * Menu for one group of arcade stages. Start fills each target and record label from the
 * "Time"+level best that GestoreCampionato stores. It shows a trophy where the record beats the
 * target and unlocks the next slot. Each GoToStage method loads its stage through loading scene 34
 * only when the stage before it has been beaten. It also sets the static ArcadeMode, which the
 * stage scene reads to pick its arcade branch.
 */
using UnityEngine;
using System;

public class StageArcade : MonoBehaviour {

	public int[] stageToLoad;
	public GameObject[] Coppa;
	public UILabel[] StageRecord;
	public UILabel[] StageTarget;
	public float[] targetTime;
	public int countryNumber;
	public GameObject mainRoot;
	public GameObject thisRoot;
	public GameObject[] lucchetto;
	public GameObject[] reward;

	public float TgtTimeLast;

	/// <summary>
	/// Static, so it keeps its value across scene loads until it is set again.
	/// </summary>
	public static bool ArcadeMode = false;
	void Start () {
	
		for(int i = 0; i < stageToLoad.Length; i++)
		{
			StageTarget[i].text = FormatTime(targetTime[i]);
			
			string time = "Time" + stageToLoad[i];
			
			if(PlayerPrefs.HasKey(time))
			{
				StageRecord[i].text = FormatTime(PlayerPrefs.GetFloat(time));
			}else{
				StageRecord[i].text = "--:--.---";
			}
			
			
			// A record equal to the target does not earn the trophy or unlock the next stage.
			if(PlayerPrefs.HasKey(time) && PlayerPrefs.GetFloat(time) < targetTime[i])
			{
				Coppa[i].SetActive(true);
				if(i + 1 <= Coppa.Length)
				{
					lucchetto[i + 1].SetActive(false);
					reward[i + 1].SetActive(true);
				}
			}



			// Uses the level just before this group's first stage. Beating TgtTimeLast there
			// unlocks this group's first slot.
			int last = stageToLoad[0] - 1;
			string lastTime = "Time" + last;			
			if(PlayerPrefs.HasKey(lastTime) && PlayerPrefs.GetFloat(lastTime) < TgtTimeLast)
			{
				lucchetto[0].SetActive(false);
				reward[0].SetActive(true);
			}

		}
	}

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
	
	void Update () {
	
	}


	public void GoToStageOne()
	{
		// A group starting at level 1 has no earlier stage, so it always loads.
		if(stageToLoad[0] == 1)
		{
			loadHandler.LivelloDaCaricare = stageToLoad[0];
			Application.LoadLevel(34);

			ArcadeMode = true;
		}else{

		int last = stageToLoad[0] - 1;
		string lastTime = "Time" + last;			
		if(PlayerPrefs.HasKey(lastTime) && PlayerPrefs.GetFloat(lastTime) < TgtTimeLast)
		{
				loadHandler.LivelloDaCaricare = stageToLoad[0];
				Application.LoadLevel(34);
				
				ArcadeMode = true;
		}

		}

	}
	public void GoToStageTwo()
	{
		// Stage two opens only if stage one's saved best is below its target, and each later
		// method follows the same rule.
		string time = "Time" + stageToLoad[0];
		if(PlayerPrefs.HasKey(time) && PlayerPrefs.GetFloat(time) < targetTime[0])
		{
		loadHandler.LivelloDaCaricare = stageToLoad[1];
			Application.LoadLevel(34);

		ArcadeMode = true;

		}
	}
	public void GoToStageThree()
	{
		string time = "Time" + stageToLoad[1];
		if(PlayerPrefs.HasKey(time) && PlayerPrefs.GetFloat(time) < targetTime[1])
		{
			loadHandler.LivelloDaCaricare = stageToLoad[2];
			Application.LoadLevel(34);

		ArcadeMode = true;

		}
	}
	public void GoToStageFour()
	{
		string time = "Time" + stageToLoad[2];
		if(PlayerPrefs.HasKey(time) && PlayerPrefs.GetFloat(time) < targetTime[2])
		{
			loadHandler.LivelloDaCaricare = stageToLoad[3];
			Application.LoadLevel(34);

		ArcadeMode = true;

		}
	}
	public void GoToStageFive()
	{
		string time = "Time" + stageToLoad[3];
		if(PlayerPrefs.HasKey(time) && PlayerPrefs.GetFloat(time) < targetTime[3])
		{
			loadHandler.LivelloDaCaricare = stageToLoad[4];
			Application.LoadLevel(34);

		ArcadeMode = true;

		}
	}
	public void GoToStageSix()
	{
		string time = "Time" + stageToLoad[4];
		if(PlayerPrefs.HasKey(time) && PlayerPrefs.GetFloat(time) < targetTime[4])
		{
			loadHandler.LivelloDaCaricare = stageToLoad[5];
			Application.LoadLevel(34);

		ArcadeMode = true;

		}
	}

	public void Back()
	{
		thisRoot.SetActive(false);
		mainRoot.SetActive(true);
	}
}
