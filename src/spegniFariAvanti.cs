using UnityEngine;

public class spegniFariAvanti : MonoBehaviour {



	// Use this for initialization
	void Start () {

		string levelNow = Application.loadedLevelName;

		

		// The object is kept only in scenes whose name contains "5" or "6", so a scene named with
		// 15 also keeps it.
		if(!levelNow.Contains("5")&&!levelNow.Contains("6"))
		{
			Destroy(this.gameObject);
		}

	
	}
	
	// Update is called once per frame
	void Update () {
	
	}





}
