/*
 * Draws five level buttons in a row, each loading the scene with the matching build index, plus a
 * slider that sets the shared touch sensitivity between 3 and 10.
 */
using UnityEngine;

public class MainMenuScript : MonoBehaviour {
	public GUISkin skin;
	public Texture2D level1;
	public Texture2D level2;
	public Texture2D level3;
	public Texture2D level4;
	public Texture2D level5;
	
	private LevelInfo levelInfo;
	public int h = 100;
	public int w = 180;
	public int margin = 10;
	
	void OnGUI(){
		GUI.skin = skin;
		
		int x = 10;
		// Buttons are vertically centred and step w + margin to the right, e.g. at x 10, 200 and
		// 390 with the defaults.
		int y = Screen.height/2 - h/2;
		GUI.Label(new Rect(Screen.width/2 - 200, 50, 400, 100), "Zombie Bounty");
		if(GUI.Button(new Rect(x, y, w, h), new GUIContent("Level 1", level1))) {
			Application.LoadLevel(1);
		}
		x += w + margin;
		if(GUI.Button(new Rect(x, y, w, h), new GUIContent("Level 2", level2))) {
			Application.LoadLevel(2);
		}
		x += w + margin;
		if(GUI.Button(new Rect(x, y, w, h), new GUIContent("Level 3", level3))) {
			Application.LoadLevel(3);
		}
		x += w + margin;
		if(GUI.Button(new Rect(x, y, w, h), new GUIContent("Level 4", level4))) {
			Application.LoadLevel(4);
		}
		x += w + margin;
		if(GUI.Button(new Rect(x, y, w, h), new GUIContent("Level 5", level5))) {
			Application.LoadLevel(5);
		}
		x += w + margin;
		
		LevelInfo.touchSensitivity = GUI.HorizontalSlider(new Rect(Screen.width/2, Screen.height - 50, 200, 60), LevelInfo.touchSensitivity, 3f, 10f);
	}
}
