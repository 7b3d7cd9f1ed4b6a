/*
 * Fills the career-record labels from saved PlayerPrefs counters whenever the object is enabled,
 * deriving a percentage from stages won over stages completed.
 */
using UnityEngine;

public class palmareshandler : MonoBehaviour {

	public UILabel jspec;
	public UILabel sspec;
	public UILabel bspec;
	public UILabel stagewon;
	public UILabel stagemade;
	public UILabel averagepos;

	/// <summary>
	/// Stays 0 until a stages-completed count has been saved.
	/// </summary>
	private double avg;

	// Use this for initialization
	void OnEnable () {
		if (PlayerPrefs.HasKey ("stagemade")) {

			float a = PlayerPrefs.GetInt("stageswon");
			float b =  PlayerPrefs.GetInt("stagemade");

			// Float operands keep the fraction, so 2 won of 3 gives 66.67, shown as 67.
			avg = Mathf.RoundToInt(a/b * 100);

		}

		jspec.text = "J-SPEC CHAMPIONSHIPS WON: " + PlayerPrefs.GetInt("jspecwon");
		sspec.text = "S-SPEC CHAMPIONSHIPS WON: " + PlayerPrefs.GetInt("sspecwon");
		bspec.text = "B-SPEC CHAMPIONSHIPS WON: " + PlayerPrefs.GetInt("bspecwon");
		stagewon.text = "STAGES WON:" + PlayerPrefs.GetInt("stageswon");
		stagemade.text = "STAGES COMPLETED: " + PlayerPrefs.GetInt("stagemade");
		averagepos.text = "ACE FACTOR: " + avg + "%";
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
