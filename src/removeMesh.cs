using UnityEngine;

public class removeMesh : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Only the mesh is hidden and the collider stays, so this acts as an invisible trigger
		// that deactivates on its first "Car" contact.
		MeshRenderer ob = GetComponent<MeshRenderer>();
		ob.enabled =  false;

	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other){
		
		
		if (other.tag == "Car") {
			this.gameObject.SetActive(false);
		}
		
	}

}
