/*
 * Finds the "Car"-tagged object, scales itself by 4 at graphics setting 2, then follows the car's
 * position every frame.
 */
using UnityEngine;

public class seguiCar : MonoBehaviour {

	Transform target;

		public GameObject targetOb;

	void Start () {


		if (PlayerPrefs.GetInt("graphics")==2) {
			transform.localScale = new Vector3(4,4,4);
		}
		targetOb = GameObject.FindGameObjectWithTag ("Car");

		target = targetOb.transform;
	}

	// Update is called once per frame
	void Update () {

	
		this.transform.position = target.position;
	}


}
