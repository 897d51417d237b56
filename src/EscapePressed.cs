/*
 * On Android, Escape restores normal time scale, then quits or loads the main menu depending on
 * backToMenu. The static pressed flag is shared by all instances and cleared every second, so a
 * held key acts once.
 */
using UnityEngine;

public class EscapePressed : MonoBehaviour {
	
	static bool pressed;
	
	bool android;
	public bool backToMenu = true;
	
	// Use this for initialization
	void Start () {
		android = Application.platform == RuntimePlatform.Android;
		InvokeRepeating ("UnPress", 1, 1);
	}
	
	void UnPress () {
		pressed = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (android) {
			if (Input.GetKey(KeyCode.Escape)) {
				if (!pressed) {
					Time.timeScale = 1.0f;
					pressed = true;
					
					if (!backToMenu) {
						Application.Quit();
					} else {
						Application.LoadLevel ("mainmenu");
					}
				}
			}
		}
	}
}
