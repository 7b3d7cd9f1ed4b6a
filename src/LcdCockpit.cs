/*
 * Drives an in-car display from a Drivetrain component. Each frame it scales the "RpmSi" bar by
 * rpm over shift-up rpm, shows the gear and the speed in km/h, and lights five LEDs at rising rpm
 * thresholds.
 */
using UnityEngine;

public class LcdCockpit : MonoBehaviour {

	public GameObject Drivetrain;
	Drivetrain DrivetrainCo;
	Rigidbody DrivetrainRigid;

	public TextMesh marcia;
	public TextMesh velocità;
	public GameObject[] leds;

	float maxRPM;
	int gearr;

	GameObject rpmBar;
	void Start () {
	
		DrivetrainCo = Drivetrain.GetComponent<Drivetrain>();
		DrivetrainRigid  = Drivetrain.GetComponent<Rigidbody>();

		maxRPM = DrivetrainCo.shiftUpRPM;

		rpmBar = GameObject.Find("RpmSi");

	}
	

	void Update () {
		rpmBar.transform.localScale = new Vector3(DrivetrainCo.rpm / (maxRPM), 1, 1);
gearr = DrivetrainCo.gear;
		// Gear index 0 is reverse and 1 is neutral, so index 2 shows as first gear.
		marcia.text = (gearr - 1) + "";
		if(DrivetrainCo.gear == 0)
		{
			marcia.text = "R";
		}
		if(DrivetrainCo.gear == 1)
		{
			marcia.text = "N";
		}
		velocità.text = ((int)(DrivetrainRigid.velocity.magnitude * 3.6f)) + "";

		// With shiftUpRPM 8000 the LEDs light above 4000, 5000, 6000, about 6667 and 8000 rpm.
		if(DrivetrainCo.rpm > (maxRPM / 2))
		{
			leds[0].SetActive(true);
		}else
		{
				leds[0].SetActive(false);
		}

		if(DrivetrainCo.rpm > ((maxRPM / 2) + (maxRPM / 8)))
		{
			leds[1].SetActive(true);
		}else
		{
			leds[1].SetActive(false);
		}

		if(DrivetrainCo.rpm > ((maxRPM / 2) + (maxRPM / 4)))
		{
			leds[2].SetActive(true);
		}else
		{
			leds[2].SetActive(false);
		}

		if(DrivetrainCo.rpm > ((maxRPM / 2) + (maxRPM / 3)))
		{
			leds[3].SetActive(true);
		}else
		{
			leds[3].SetActive(false);
		}

		if(DrivetrainCo.rpm > ((maxRPM)))
		{
			leds[4].SetActive(true);
		}else
		{
			leds[4].SetActive(false);
		}

	}
}
