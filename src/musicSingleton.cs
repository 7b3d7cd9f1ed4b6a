/*
 * Keeps the first instance alive across scene loads, destroys later duplicates, and removes itself
 * in scenes 1–30.
 */
using UnityEngine;

public class musicSingleton : MonoBehaviour {

	private static musicSingleton _instance;  
	
	void Awake() {

		
		if (_instance) {
			Destroy(gameObject);
		} else {
			_instance = this;
		}
		
		DontDestroyOnLoad (gameObject);
	}

	void Update(){
		if (Application.loadedLevel > 0 && Application.loadedLevel < 31) {
			Destroy(this.gameObject);
		}
	}
}
