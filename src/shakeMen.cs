using UnityEngine;

public class shakeMen : MonoBehaviour {

	public float magnitude;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 pos = Camera.main.transform.position;

		float r = 1 - Random.value;
		
		float xx = Random.value * 2-1;
		float yy = Random.value * 2-1;
		
		xx *=0.1f*magnitude * r;
		yy*=0.1f*magnitude*r;
		
		Camera.main.transform.position = Vector3.Lerp(new Vector3(xx + pos.x, yy + pos.y, pos.z), pos, .5f);



	}
}
