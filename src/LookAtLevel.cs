/*
 * Sets up the level-select scene and turns the player toward the menu marker of the level stored
 * in "playing". On a play count divisible by 3, if the player has neither accepted nor declined
 * and has not been prompted before, it shows a rate prompt two seconds in. LevelListener maps a
 * leaderboard id back to its scene and loads it only if that level is unlocked.
 */
using System.Collections.Generic;
using UnityEngine;

public class LookAtLevel : MonoBehaviour {
	private GameObject player;
	
	private bool showRate = false;
	private Rect rectBox;
	private Rect rectOk;
	private Rect rectLater;
	private Rect rectNoThanks;
	private GUIContent contentOK;
	private GUIContent contentLater;
	private GUIContent contentNoThanks;
	public GUISkin skin;
	private GUIStyle buttonStyle;
	private GUIStyle boxStyle;

	void Awake () {
		int rate = PlayerPrefs.GetInt("rate", 0);
		int numplays = PlayerPrefs.GetInt("numplays", 0);
		int rateNagged = PlayerPrefs.GetInt("ratenagged", 0);
		// ratenagged is set as soon as the prompt is scheduled, so the prompt appears once at most
		// while that key stays.
		if(rateNagged == 0) {
			if(rate == 0 || rate == 2) {
				if(numplays > 0 && numplays % 3 == 0) {
					Invoke("ShowingRate", 2f);
					PlayerPrefs.SetInt("ratenagged", 1);
				}
			}
		}

		PlayerPrefs.DeleteKey("gunsforlevel");
		
		player = GameObject.Find("Player");
		Look();
		rectBox = new Rect(Screen.width/4, Screen.height/4, Screen.width/2, Screen.height/2);
		buttonStyle = skin.GetStyle("button");
		boxStyle = skin.GetStyle("box");
		contentOK = new GUIContent("OK");
		contentLater = new GUIContent("Not Now");
		contentNoThanks = new GUIContent("No Thanks");
		Vector2 sizeOk = buttonStyle.CalcSize(contentOK);
		Vector2 sizeLater = buttonStyle.CalcSize(contentLater);
		Vector2 sizeNoThanks = buttonStyle.CalcSize(contentNoThanks);
		// The three buttons are centred horizontally at one third, one half and two thirds of the
		// way down the box.
		rectOk = new Rect(Screen.width/2 - sizeOk.x/2, rectBox.y + (rectBox.height/3) - sizeOk.y, sizeOk.x, sizeOk.y);
		rectLater = new Rect(Screen.width/2 - sizeLater.x/2, rectBox.y + (rectBox.height/2) - sizeLater.y, sizeLater.x, sizeLater.y);
		rectNoThanks = new Rect(Screen.width/2 - sizeNoThanks.x/2, rectBox.y + (rectBox.height*0.666666f) - sizeNoThanks.y, sizeNoThanks.x, sizeNoThanks.y);
	}
	
	private void ShowingRate() {
		showRate = true;
	}
	
	public static void LevelListener(string levelid) {
		foreach(KeyValuePair<string, string> kvp in LevelInfo.leaderboards) {
			if(kvp.Value == levelid) {
				// The scene name's last character is the progress key, e.g. "level3" checks "3". A
				// missing key loads the main menu instead.
				string level = kvp.Key.Substring(kvp.Key.Length - 1);
				if(PlayerPrefs.HasKey(level)) {
					Application.LoadLevel(kvp.Key);
				}
				else {
					Application.LoadLevel("mainmenu");
				}
			}
		}
	}
	
	void Start () {
	}
	
	void Look () {
		MenuLevelScript[] levels = (MenuLevelScript[])FindObjectsOfType(typeof(MenuLevelScript));
		string currentLevel = PlayerPrefs.GetString("playing", "1");
		
		foreach(MenuLevelScript level in levels) {
			if(currentLevel == level.scene) {
				player.transform.LookAt(level.transform);
				break;
			}
		}
	}
	
	private void UnFreezeAgain() {
		player.BroadcastMessage("UnFreeze");
	}
	private void OnGUI(){
		if(!showRate) return;
		GUI.Box(rectBox, "Please rate our game.", boxStyle);
		if(GUI.Button(rectOk, contentOK, buttonStyle)) {
			showRate = false;
			// Rates 1 and 3 block later prompts in Awake; rate 2 still allows them.
			PlayerPrefs.SetInt("rate", 1);
			Application.OpenURL("market://details?id=com.bradavio.diezombiedie");
		}
		if(GUI.Button(rectLater, contentLater, buttonStyle)) {
			showRate = false;
			PlayerPrefs.SetInt("rate", 2);
		}
		if(GUI.Button(rectNoThanks, contentNoThanks, buttonStyle)) {
			showRate = false;
			PlayerPrefs.SetInt("rate", 3);
		}
	}
}
