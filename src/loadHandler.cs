using UnityEngine;

/// <summary>
/// Loading scene (34): loads the level that the scene before it asked for.
/// </summary>
public class loadHandler : MonoBehaviour {

	public static int LivelloDaCaricare;

	void Start () {
		Application.LoadLevel(LivelloDaCaricare);
	}
}
