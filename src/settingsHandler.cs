/*
 * Each time the panel is enabled, it shows the stored steering, audio, graphics, damage and
 * sensitivity settings on paired buttons. The chosen option is set Normal and the others Disabled.
 * Button handlers update the pair and write PlayerPrefs; graphics and audio also apply at once.
 * Missing keys read as 0, which means touch steering, sound on, high graphics and damage on.
 */
using UnityEngine;

public class settingsHandler : MonoBehaviour {


	public UIButton touch;
	public UIButton tilt;
	public UIButton audio;
	public UIButton mute;
	public UIButton damOn;
	public UIButton damOff;
	public UIButton graphHi;
	public UIButton graphLo;
	public UIButton graphUltra;
	public UISlider sensitPerc;

	void OnEnable(){
		///////////////// setting steering mode and graphics out on the buttons ///////////////////



		if (!PlayerPrefs.HasKey ("sense")) { 
						// With no stored sensitivity, the slider starts at its midpoint.
						sensitPerc.value = 0.5f;
				} else {
			sensitPerc.value = PlayerPrefs.GetFloat("sense");
		}

		// Undoes SetSense's substitution: slider 0 is saved as 0.05, which reads back as 0.05 and
		// is shown as 0 again.
		if (sensitPerc.value == 0.05f) {
			sensitPerc.value= 0;
		}

		if (PlayerPrefs.GetInt ("steering") == 0) {
			
			touch.state = UIButtonColor.State.Normal;
			tilt.state = UIButtonColor.State.Disabled;
		} else {
			touch.state = UIButtonColor.State.Disabled;
			tilt.state = UIButtonColor.State.Normal;
		} 

		if(PlayerPrefs.GetInt("audioMute")==0){
			audio.state = 	UIButtonColor.State.Normal;
			mute.state = 	UIButtonColor.State.Disabled;
		} else {
			audio.state = 	UIButtonColor.State.Disabled;
			mute.state = 	UIButtonColor.State.Normal;
		}


		// The stored values are 0 for high, 1 for low and 2 for ultra; any other value leaves
		// these three buttons unchanged.
		if(PlayerPrefs.GetInt("graphics")==0){
			graphHi.state = 	UIButtonColor.State.Normal;
			graphLo.state = 	UIButtonColor.State.Disabled;
			graphUltra.state =  UIButtonColor.State.Disabled;
		} else if (PlayerPrefs.GetInt("graphics")==1) {
			graphHi.state = 	UIButtonColor.State.Disabled;
			graphLo.state = 	UIButtonColor.State.Normal;
			graphUltra.state =  UIButtonColor.State.Disabled;
		} else if (PlayerPrefs.GetInt("graphics")==2) {
			graphHi.state = 	UIButtonColor.State.Disabled;
			graphLo.state = 	UIButtonColor.State.Disabled;
			graphUltra.state =  UIButtonColor.State.Normal;
		}

		if (PlayerPrefs.GetInt ("damage") == 0) {

			damOn.state = 	UIButtonColor.State.Normal;
			damOff.state = 	UIButtonColor.State.Disabled;
				} else {
			damOn.state = 	UIButtonColor.State.Disabled;
			damOff.state = 	UIButtonColor.State.Normal;
		}


	}
	

	
	// Update is called once per frame
	void Update () {
	
	}

	public void SetTilt(){

		touch.state = UIButtonColor.State.Disabled;
		tilt.state = UIButtonColor.State.Normal;

		PlayerPrefs.SetInt("steering", 1);
	}
	
	public void SetTouch(){

		touch.state = UIButtonColor.State.Normal;
		tilt.state = UIButtonColor.State.Disabled;

		PlayerPrefs.SetInt("steering", 0);

	}



	public void SetGraphicsLow(){
		graphHi.state = 	UIButtonColor.State.Disabled;
		graphLo.state = 	UIButtonColor.State.Normal;
		graphUltra.state =  UIButtonColor.State.Disabled;
		
		PlayerPrefs.SetInt("graphics", 1);
		
		// Low uses quality level 0; High and Ultra both use 5 and differ only in the stored value,
		// which seguiCar reads.
		QualitySettings.SetQualityLevel(0);
		
	}
	
	public void SetGraphicsHigh(){
		graphHi.state = 	UIButtonColor.State.Normal;
		graphLo.state = 	UIButtonColor.State.Disabled;
		graphUltra.state = UIButtonColor.State.Disabled;
		
		PlayerPrefs.SetInt("graphics", 0);

		QualitySettings.SetQualityLevel(5);
		
	}
	

	public void SetGraphicsUltra(){
		graphHi.state = 	UIButtonColor.State.Disabled;
		graphLo.state = 	UIButtonColor.State.Disabled;
		graphUltra.state =  UIButtonColor.State.Normal;
		
		PlayerPrefs.SetInt("graphics", 2);
		
		QualitySettings.SetQualityLevel(5);
		
	}

	public void MuteSounds(){
	
		audio.state 		= 	UIButtonColor.State.Disabled;
		mute.state 			= 	UIButtonColor.State.Normal;
		
		PlayerPrefs.SetInt("audioMute", 1);
		AudioListener.volume = 0f;

	}

	public void LiveSounds(){
		AudioListener.volume = 1f;
		audio.state 		= 	UIButtonColor.State.Normal;
		mute.state 			= 	UIButtonColor.State.Disabled;

		PlayerPrefs.SetInt("audioMute", 0);
	}

	public void NoDamaging(){
		
		damOn.state 		= 	UIButtonColor.State.Disabled;
		damOff.state 			= 	UIButtonColor.State.Normal;
		
		// A value of 1 means damage off; 0 means damage on.
		PlayerPrefs.SetInt("damage", 1);
		
	}
	
	public void Damaging(){
		damOn.state 		= 	UIButtonColor.State.Normal;
		damOff.state 			= 	UIButtonColor.State.Disabled;

		PlayerPrefs.SetInt("damage", 0);
	}


	public void SetSense(){
		PlayerPrefs.SetFloat("sense", sensitPerc.value);
	
		// The saved value is never 0; a slider at 0 is stored as 0.05.
		if (sensitPerc.value==0) {
			PlayerPrefs.SetFloat("sense", 0.05f);
				}

	}

}
