using UnityEngine;

/// <summary>
/// On-screen brake button: touchBrake is 1 while it is held and 0 once it is let go.
/// </summary>
public class TouchGestion : MonoBehaviour {

	public static int touchBrake;

	void OnPress (bool isPressed) {
		touchBrake = isPressed ? 1 : 0;
	}
}
