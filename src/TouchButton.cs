/*
 * Draws one labelled button along the screen's bottom edge and, when it is clicked, broadcasts
 * Fire (A), ToggleAim (Z) or NextWeapon (any other label) to the Player-tagged object.
 * NoSelectWeapon hides every button except A and Z for good.
 */
using UnityEngine;

public class TouchButton : MonoBehaviour {
	public string label;
	public bool show = true;
	public bool showOverride = false;
	public bool off = false;
	private Rect rect;
	
	void Awake () {
		// Integer division: a 480-pixel screen gives 96-pixel squares.
		float size = Screen.height / 5;
		if ("A" == label) {
			rect = new Rect(Screen.width - size, Screen.height - size, size, size);
		} else if ("Z" == label) {
			rect = new Rect(Screen.width - size * 2, Screen.height - size, size, size);
		} else {
			rect = new Rect(0, Screen.height - size, size, size);
		}
	}
	
	void NoSelectWeapon () {
		if ("A" != label && "Z" != label) {
			off = true;
			show = false;
		}
	}
	
	void OnGUI () {
		if (show && !showOverride && !off) {
			if (GUI.Button(rect, label)) {
				string message = "A" == label ? "Fire" : "Z" == label ? "ToggleAim" : "NextWeapon";
				GameObject.FindGameObjectWithTag("Player").BroadcastMessage(message, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
