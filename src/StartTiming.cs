/*
 * Start-line trigger. When a layer-8 collider enters, it records the time, raises TimeStart for
 * GestoreCampionato to read and clear, and starts the on-screen clock.
 */
using UnityEngine;
using System;

public class StartTiming : MonoBehaviour {

	public bool TimeStart;

	public UILabel currentTime;

	BoxCollider thisColl;

	public float startingTime;
	bool ChronoMe;

	void Start () {
	
		gameObject.layer = 1;

		thisColl = gameObject.GetComponent<BoxCollider>();

	}
	

	void Update () {
		
		if(ChronoMe)
		{
			currentTime.text = FormatTime(Time.timeSinceLevelLoad - startingTime);
		}

	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.layer == 8)
		{
			TimeStart = true;
			ChronoMe = true;
			startingTime = Time.timeSinceLevelLoad;
			// Disabling the collider keeps a second crossing from restarting the clock.
			thisColl.enabled = false; 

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
}
