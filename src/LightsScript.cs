using UnityEngine;

public class LightsScript : MonoBehaviour {
	public Material stopOff; //material indicator start, a shiner
	public Material stopOn; //material indicator end, a shiner
	public LensFlare[] glows;

	private MeshRenderer thisMesh;
	public float initialGlow;
	public float stopGlow;

	void Start () {
		thisMesh = gameObject.GetComponent<MeshRenderer> ();
	}

	// Update is called once per frame
	void Update () {
		// Only 1 and 0 are handled. Any other touchBrake value keeps the material and flare
		// brightness from the last frame.
		if (TouchGestion.touchBrake == 1) {
			thisMesh.material = stopOn;
			for (int i = 0; i < glows.Length; i++) {
				glows [i].brightness = stopGlow;
			}
		} else if (TouchGestion.touchBrake == 0) {
			for (int i = 0; i < glows.Length; i++) {
				glows [i].brightness = initialGlow;
			}
			thisMesh.material = stopOff;
		}
	}
}
