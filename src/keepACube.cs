using UnityEngine;

public class keepACube : MonoBehaviour {

	public Transform renderFromPosition;
	public Cubemap cubemap;

	// Use this for initialization
	void Start () {
		// A temporary camera renders the cubemap once from renderFromPosition and is then
		// destroyed. The cubemap is not refreshed afterwards.
		GameObject go = new GameObject("CubemapCamera");
		go.AddComponent<Camera>();
		go.transform.position = renderFromPosition.position;
		go.transform.rotation = Quaternion.identity;
		go .GetComponent<Camera>().RenderToCubemap(cubemap);
		DestroyImmediate(go);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
