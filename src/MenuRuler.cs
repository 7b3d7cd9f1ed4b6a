/*
 * Shows menThings and hides discThing when ShowMenu is called, or on Awake once ShowMenu has
 * already run.
 */
using UnityEngine;

public class MenuRuler : MonoBehaviour {
	public GameObject[] menThings;
	public GameObject discThing;
	/// <summary>
	/// This is static, so once it is false it stays false for any later instance.
	/// </summary>
	public static bool firstEnter=true;
	
	void Awake(){
		if(!firstEnter){
			for (int i = 0; i < menThings.Length; i++) {
				menThings[i].SetActive(true); 
				
			}
			
			discThing.SetActive(false);
			firstEnter=false;
		}
	}
	
	public void ShowMenu(){
		for (int i = 0; i < menThings.Length; i++) {
			menThings[i].SetActive(true); 
			
		}
		
		discThing.SetActive(false);
		firstEnter=false;
	}
}
