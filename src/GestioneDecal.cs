/*
 * Applies the saved driver and co-driver flags and names on Start. Flag keys hold 1-based indexes
 * into Bandiere, so a stored 1 selects Bandiere[0], and a stored 0 would fall outside the array.
 */
using UnityEngine;

public class GestioneDecal : MonoBehaviour
	
	
{

	
public Texture[] Bandiere;
public Renderer DriverFlag;
public Renderer CoDriverFlag;
public TextMesh DriverName;
public TextMesh CoDriverName;
	
	// Use this for initialization
	void Start ()
		
		
	{
		
		if (PlayerPrefs.HasKey("DriverFlag")){
		DriverFlag.material.mainTexture=Bandiere[PlayerPrefs.GetInt("DriverFlag")-1];
		}
		if (PlayerPrefs.HasKey("CoDriverFlag")){
		CoDriverFlag.material.mainTexture=Bandiere[PlayerPrefs.GetInt("CoDriverFlag")-1];
		}
		DriverName.text=PlayerPrefs.GetString("nome");
		CoDriverName.text= PlayerPrefs.GetString("nomeCo");
	
}

// Update is called once per frame
	void Update ()
		
	
{
	
	}


}
