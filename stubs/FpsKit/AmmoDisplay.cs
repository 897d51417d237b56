// Stand-in for the FPS kit: shows its gun's shots while shown.
using UnityEngine;

public class AmmoDisplay : MonoBehaviour {
	public bool show = true;

	void OnGUI () {
		if (show) GUI.Label(new Rect(10, Screen.height - 40, 200, 30), GetComponent<GunScript>().gunname + " shots " + GunScript.bullets);
	}
}
