using UnityEngine;

public class rotateCar : MonoBehaviour {

	public float coeff;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// coeff is degrees per second around Y, and deltaTime keeps the spin independent of frame
		// rate.
		transform.Rotate(0, coeff * Time.deltaTime, 0); 
	
	}





}
