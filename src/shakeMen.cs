using UnityEngine;

public class shakeMen : MonoBehaviour {

	public float magnitude;
	Vector3 pos;

	// Use this for initialization
	void Start () {
	
		// The shake is taken around where the camera stands at start, so offsets don't add up.
		pos = Camera.main.transform.position;
	}
	
	// Update is called once per frame
	void Update () {


		// Random.value lies in [0,1], so r does too and scales the shake strength down at random.
		float r = 1 - Random.value;
		
		float xx = Random.value * 2-1;
		float yy = Random.value * 2-1;
		
		xx *=0.1f*magnitude * r;
		yy*=0.1f*magnitude*r;
		
		// Moving halfway back toward pos halves the offset, so each axis moves at most 0.05 times
		// magnitude. With magnitude 2 that is 0.1 units.
		Camera.main.transform.position = Vector3.Lerp(new Vector3(xx + pos.x, yy + pos.y, pos.z), pos, .5f);



	}
}
