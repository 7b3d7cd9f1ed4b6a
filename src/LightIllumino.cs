 /*
  * Each frame, places this object at the local position and Euler angles of the object tagged Car,
  * each plus fixed offsets PoS and direction.
  */
 using UnityEngine;
 
 public class LightIllumino : MonoBehaviour
 {
 	public GameObject car;
 	private Transform carFollow; //assign the GO's transform
 	
 	public Vector3 PoS;
 	public Vector3 direction;
 
 	// Use this for initialization
 	void Start ()
 	{
 		car = GameObject.FindGameObjectWithTag ("Car");
 		carFollow = car.GetComponent<Transform>();
 	}
 	
 	// Update is called once per frame
 	void Update ()
 	{
 		// PoS is added on fixed axes and is not turned with the car's heading. For example, a car
 		// at (2,0,5) with PoS (0,1,-1) gives (2,1,4).
 		transform.localPosition = new Vector3(car.transform.localPosition.x + PoS.x, 
 			car.transform.localPosition.y + PoS.y,
 			car.transform.localPosition.z + PoS.z);
 		
 		transform.localEulerAngles = new Vector3(car.transform.localEulerAngles.x + direction.x,
 		                                     car.transform.localEulerAngles.y + direction.y,
 		                                     car.transform.localEulerAngles.z + direction.z);
 	}
 }
