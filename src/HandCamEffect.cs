using UnityEngine;

/// <summary>
/// Hand-held camera shake applied each frame until ChangePOV hands the camera over to
/// CamSmoothFollow.
/// </summary>
public class HandCamEffect : MonoBehaviour {

	public float magnitude;

	public GameObject CamSmoothFollow;
	public GameObject PreRoot;
	public GameObject GameRoot;

	CamSmoothFollow CamSmoothFollowCo;
	Vector3 originalCameraPosition;

	// Use this for initialization
	void Start () {
	
		gameObject.layer = 12;

		CamSmoothFollow = gameObject;
		CamSmoothFollowCo = CamSmoothFollow.GetComponent<CamSmoothFollow>();
		// The shake is taken around where the camera stands at start, so offsets don't add up.
		originalCameraPosition = Camera.main.transform.position;

	}
	

	void Update () {
	

		// The offset is at most 0.1 × magnitude per axis; the random intensity and the halfway lerp
		// bring it down to 0.05 × magnitude.
		float intensity = 1.0f - Random.value;
		float x = Random.value * 2.0f - 1.0f;
		float y = Random.value * 2.0f - 1.0f;
		x *= 0.1f * magnitude * intensity;
		y *= 0.1f * magnitude * intensity;


		Camera.main.transform.position = Vector3.Lerp(new Vector3(x + originalCameraPosition.x, y + originalCameraPosition.y, originalCameraPosition.z), originalCameraPosition, 0.5f);


	}

	public void ChangePOV()
	{
		CamSmoothFollowCo.enabled = true;
		PreRoot.SetActive(false);
		GameRoot.SetActive(true);
		// Disabling this component is what stops the shake.
		this.enabled = false;


	}

}
