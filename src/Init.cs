/*
 * Prepares the game at launch. Awake copies saved settings into static game state, records the
 * first-run date, and makes sure a user id and default preference keys exist. A splash image is
 * drawn until LoadLevel runs one second after Start. LoadLevel counts launches and sends the first
 * one to the tutorial and later ones to the main menu.
 */
using System;
using System.Text;
using UnityEngine;

public class Init : MonoBehaviour {
	
	public Texture2D image;
	private Rect rect;
	
	private void Awake() {
		
		// Reset on every launch.
		PlayerPrefs.SetInt ("ratenagged", 0);

		if (PlayerPrefs.HasKey ("sound")) {
			if (PlayerPrefs.GetInt ("sound") == 0) {
				AudioListener.pause = true;
				AudioListener.volume = 0.0f;
				GameManager.isSoundOn = false;
				GameManager.isMute = true;
			}			
		}
		if (PlayerPrefs.HasKey ("fps")) {
			LevelInfo.fps = PlayerPrefs.GetInt ("fps") == 1;
		}
		if (PlayerPrefs.HasKey ("bulletcam")) {
			LevelInfo.bulletCam = PlayerPrefs.GetInt ("bulletcam") == 1;
		}
		if (PlayerPrefs.HasKey ("sensitivity")) {
			float pct = PlayerPrefs.GetFloat ("sensitivity");
			// Saved sensitivity is capped at 4: a saved 5.5 becomes 4 and is written back.
			if (pct >= 4.0f) {
				pct = 4.0f;
				PlayerPrefs.SetFloat ("sensitivity", pct);
			}
			LevelInfo.sensitivity = pct;
		}
		// UTC date as yyyyMMdd digits; stored only when no "installed" value exists yet.
		int installed = Convert.ToInt32(DateTime.Now.ToUniversalTime().ToString("yyyyMMdd"));
		
		int previousInstallDate = PlayerPrefs.GetInt ("installed", -1);
		if (previousInstallDate == -1) {
			PlayerPrefs.SetInt ("installed", installed);
		}
		
		string user = PlayerPrefs.GetString("user");
		if (user == null || user.Length == 0) {
			user = GetUniqueID ();
			PlayerPrefs.SetString("user", user);
		}
		FlurryWrapper.SendUserId (user);
		if (!PlayerPrefs.HasKey ("0")) {
			PlayerPrefs.SetInt ("0", 0);
		}
		if (!PlayerPrefs.HasKey ("1")) {
			PlayerPrefs.SetInt ("1", 0);
		}
		if (!PlayerPrefs.HasKey ("playing")) {
			PlayerPrefs.SetString ("playing", "1");
		}
		// Centered by the image's own size, but drawn in a fixed 600 by 400 area.
		rect = new Rect(Screen.width/2-image.width/2, Screen.height/2-image.height/2, 600, 400);
	}
	
	// Use this for initialization
	void Start () {
		Invoke ("LoadLevel", 1.0f);
	}
	
	private void DoSplat (Texture2D splat) {
	}
	
	private void LoadLevel () {
		int numPlays = PlayerPrefs.GetInt ("numplays", 0);
		PlayerPrefs.SetInt ("numplays", numPlays+1);
		PlayerPrefs.Save ();
		// numPlays is read before the increment, so only the very first launch goes to the
		// tutorial.
		if (numPlays > 0) {
			Application.LoadLevel ("mainmenu");
		} else {
			Application.LoadLevel ("tutorial");
		}
	}
	
	void OnGUI () {
		GUI.Label(rect, image);
	}
	
	public static string GetUniqueID()
    {
		System.Random random = new System.Random();

		DateTime epochStart = new System.DateTime(1970, 1, 1, 8, 0, 0, System.DateTimeKind.Utc);
		double timestamp = (System.DateTime.UtcNow - epochStart).TotalSeconds;
		
		// The id joins language and platform, then hex of whole seconds since the epoch set above,
		// of Time.time in microseconds and of a random number below 10^9 (255 prints as FF).
		string id = Application.systemLanguage + "-" + GetPlatform() + "-" + string.Format("{0:X}", Convert.ToInt32(timestamp))+ "-" + string.Format("{0:X}", Convert.ToInt32(Time.time*1000000)) + "-" + string.Format("{0:X}", random.Next(1000000000));
		return id;
    }
    private static string GetPlatform()
    {
        return Application.platform.ToString();
    }
}
