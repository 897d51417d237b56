/*
 * Runs one level's rules, its HUD and its end screen. Other objects send messages for events (a
 * civvie reaches an exit or goes down, a zombie or target is killed, a headshot), and these update
 * the counters here. GetChase and GetExit give AI objects a target or an exit to head for. Each
 * frame, Update rebuilds the headshot meter from a stack of timestamped headshots. OnGUI checks
 * the end condition for the level type. On the first frame of death or completion it scores the
 * run once, stores progress in PlayerPrefs and then shows the result box.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class LevelInfo : MonoBehaviour {
	
	public bool headshotUnlock = true;
	/// <summary>
	/// Maps scene names to leaderboard ids. LookAtLevel.LevelListener searches it by value and
	/// loads the matching key as a scene.
	/// </summary>
	public static Dictionary<string, string> leaderboards = new Dictionary<string, string>() {
		{"level0", "W2z"},
		{"level1", "W2u"},
		{"level2", "W22"},
		{"level3", "W2k"},
		{"level4", "W24"},
		{"level5", "WTN"},
		{"level6", "WTS"}
	};
	
	public static bool fps = false;
	public static bool bulletCam = true;
	public static float sensitivity = 2.5f;
	public Texture2D textureUnlock;
	public static bool heyzap = false;
	public static string lastCivvieName;
	public AudioClip[] headshotSounds;
	public AudioClip unlockedSound;
	/// <summary>
	/// Meter points that each headshot adds, multiplied by its headshotMultiplier. A meter of 100
	/// fills the bar.
	/// </summary>
	public float headshotContribution = 20f;
	/// <summary>
	/// A headshot counts in full while it is younger than this many seconds. After that it fades
	/// linearly and reaches nothing at headshotCooloffEnd seconds.
	/// </summary>
	public float headshotCooloffTime = 30f;
	public float headshotCooloffEnd = 45f;
	
	public enum LevelType {
		Countdown,
		Survival,
		KillNumZombies,
		CivvieExit,
		ShootingRange,
		Menu
	}
	
	public LevelType levelType;
	public GUISkin skin;
	public string failText = "EVAC FAILED";
	public string passText = "LEVEL COMPLETE";
	public int maxOnScreen = 3;
	public int toKill = 5;
	public int endTime = 180;
	#region civvieexit
	public ArrayList chaseObjects;
	public GameObject[] exits;
	//this variable dictates when to stop spawning civvies
	public int civviesToEvac = 0;
	//this tracks how many civvies have evacuated
	public int civviesEvaced = 0;
	//this tracks the current total of civvies on screen 
	public int currentOnScreen = 0;
	//the max of civvies that can be on screen at any given time
	public int maxCivviesOnScreen = 6;
	public int currentCivviesOnScreen = 0;
	#endregion
	public float speedModifier = 1f;
	public float civvieSpeedModifier = 1f;
	/// <summary>
	/// Index of the exit GetExit last returned. It is -1 before the first call, so with two exits
	/// the first civvie gets exit 0.
	/// </summary>
	private int lastIndex = -1;
	#region kill X zombies
	public int killed = 0;
	#endregion
	#region shooting range
	public int headshots = 0;
	#endregion
	public float arrivalModifier = 1f;
	public float zombieScale = 1f;
	public float civvieScale = 1f;
	public float headshotScore = 0f;
	public bool levelOver = false;
	public bool dead = false;
	public int cash = 0;
	public bool show = true;
	private int barHeight = 5;
	
	public bool injuredCivvies = true;

	public static int shots = 0;
	private GameObject player;
	private AttachWeapons attachWeapons;
	public static float touchSensitivity = 4f;
	private int score;
	public AudioClip civvieExitClip;
	public AudioClip exitClip;
	
	private Rect killsRect;
	private Rect shotsRect;
	private Rect headshotsRect;
	private Rect scoreRect;
	private Rect cashRect;
	private Rect timeRect;
	/// <summary>
	/// OnGUI keeps running after the level ends, so this flag makes the scoring and saving happen
	/// only once.
	/// </summary>
	private bool cleanedUp = false;
	private GUIStyle style;
	private GUIStyle styleSmallGreen;
	public static bool tablet;
	/// <summary>
	/// PlayerPrefs key for this level, read from "playing". "-1" means none, which skips saving and
	/// sends OnGUI straight to the main menu.
	/// </summary>
	public string level;
	public DataMate dataMate;
	/// <summary>
	/// Added to CalcScore's result: 2 for each surprise that is not a weapon unlock.
	/// </summary>
	private int scoreBonus;
	private PlayerWeapons playerWeapons;
	private Rect box;
	
	private Rect ok;
	private Rect retry;
	private GUIContent contentOK;
	private GUIContent contentRetry;
	private GUIStyle styleBox;
	private GUIStyle styleOK;

	private Vector3 pos;
	private Rect rectBar;
	private Rect rectBarRed;
	private GUIStyle styleGreenBar;
	private GUIStyle styleRedBar;
	public bool civviesPatrol = false;
	/// <summary>
	/// Newest headshot is on top, so HeadshotBar can stop at the first entry that has fully faded.
	/// </summary>
	public Stack<HeadshotInfo> headshotTimestamps;
	private GUIContent contentToast;
	private float toastEnd;
	private Rect rectToast;

	void Awake() {
		AimMode.freeFOV = false;
		
		player = GameObject.FindGameObjectWithTag("Player");
		attachWeapons = player.GetComponentInChildren<AttachWeapons>();
		dataMate = gameObject.GetComponent<DataMate>();
		playerWeapons = player.GetComponentInChildren<PlayerWeapons>();
		
		BroadcastMessage("SetSensitivity", sensitivity);
		headshotTimestamps = new Stack<HeadshotInfo>();
		// Centred bar half the screen wide, e.g. x 200 and width 400 on an 800-pixel screen.
		// rectBarRed stays full width as the background, while OnGUI shrinks rectBar's width to
		// the meter value.
		rectBar = new Rect(Screen.width/4, 5, Screen.width/2, barHeight);
		rectBarRed = new Rect(rectBar.x, rectBar.y, rectBar.width, rectBar.height);
		styleGreenBar = skin.GetStyle("greenbar");
		styleRedBar = skin.GetStyle("redbar");
		rectToast = new Rect(0, 0, Screen.width, 300);
	}
	void Update() {
		if(headshotUnlock) HeadshotBar();
	}

	/// <summary>
	/// Stops on pause only; nothing here restarts it on resume.
	/// </summary>
	void OnApplicationPause(bool paused) {
		if(paused) FlurryWrapper.Stop();
	}
	
	void OnApplicationQuit() {
		FlurryWrapper.Stop();
	}
	
	private void TagChildren(Transform t){
		t.gameObject.tag = "scene";
	}
	void Start () {
		FlurryWrapper.PageView();
		FlurryWrapper.SendEvent("Started Level " + Application.loadedLevelName);
		// Resets the shared shot counter, which the end screen reads as the shot total.
		GunScript.bullets = 0;
		PlayerWeapons.playerActive = true;
		PlayerWeapons.canAim = true;
		
		PlayerWeapons.weaponCam.active = true;

		// Box over the middle half of the screen each way, e.g. 400x300 at 200,150 on an 800x600
		// screen.
		box = new Rect(Screen.width/2 - Screen.width/4, Screen.height/2 - Screen.height/4, Screen.width/2, Screen.height/2);
		styleBox = skin.GetStyle("box");
		styleOK = skin.GetStyle("exitbtn");
		contentOK = new GUIContent("OK");
		Vector2 size = styleOK.CalcSize(contentOK);
		// OK sits 20 pixels in from the box's right edge and 10 up from its bottom. TRY AGAIN sits
		// at the same height, 20 pixels in from the left.
		ok = new Rect(box.x + box.width - size.x - 20, box.y + box.height - size.y - 10, size.x, size.y);
		contentRetry = new GUIContent("TRY AGAIN");
		Vector2 size2 = styleOK.CalcSize(contentRetry);
		retry = new Rect(box.x + 20, ok.y, size2.x, size2.y);
		dataMate.PostUnsaved();
		level = PlayerPrefs.GetString("playing", "-1");
		// Turns the duration into an absolute deadline. With endTime 180 and Time.time 2.7, the
		// cast truncates and the deadline is 182.
		endTime += (int)Time.time;
		
		player.BroadcastMessage("UnFreeze");
		
		chaseObjects = new ArrayList();
		// With toKill at 0, killed >= toKill would end the level on the first OnGUI call.
		if(levelType == LevelType.KillNumZombies && toKill <= 0) throw new System.Exception("KillNumZombies but toKill <= 0");

		// Stat labels stack downward 30 pixels apart, a third of the way across the box.
		shotsRect = new Rect(box.x + box.width/3, box.y + box.height/4, 200, 30);
		killsRect = new Rect(shotsRect.x, shotsRect.yMax, 200, 30);
		headshotsRect = new Rect(killsRect.x, killsRect.yMax, 200, 30);
		scoreRect = new Rect(headshotsRect.x, headshotsRect.yMax, 200, 30);
		cashRect = new Rect(scoreRect.x, scoreRect.yMax, 200, 30);
		timeRect = new Rect(Screen.width/2 - 100, Screen.height - 60, 200, 60);
		
		style = skin.GetStyle("label");
		styleSmallGreen = skin.GetStyle("greenLabel");
	}
	
	/// <summary>
	/// In CivvieExit levels, zombies chase the nearest registered civvie. Squared distance is used
	/// because it orders the same as distance. In KillNumZombies levels they chase the player;
	/// every other case returns null.
	/// </summary>
	public GameObject GetChase(Transform chaser) {
		switch(levelType) {
		case LevelType.CivvieExit:
			if(chaseObjects.Count == 0) return null;
			if(chaseObjects.Count == 1) return (GameObject)chaseObjects[0];
			
			float closestDist = Mathf.Infinity;
			GameObject closestObj = null;
			foreach(GameObject obj in chaseObjects) {
				float dist = (obj.transform.position - chaser.position).sqrMagnitude;
				if(dist < closestDist) {
					closestObj = obj;
					closestDist = dist;
				}
			}
			return closestObj;
		case LevelType.KillNumZombies:
			return player;
		default:
			Debug.Log("uhoh, returning null for leveltype " + levelType);
			return null;
		}
	}
	
	/// <summary>
	/// One exit is always returned. Two exits alternate. With more, it draws random indexes until
	/// one differs from both the previous pick and the exit nearest to start.
	/// </summary>
	public GameObject GetExit(Vector3 start) {
		if(exits.Length == 1) return exits[0];
		if(exits.Length == 2) {
			int idx = lastIndex == 0 ? 1 : 0;
			lastIndex = idx;
			return exits[idx];
		}
		
		int pick = 0;
		int closest = 0;
		do {
			pick = UnityEngine.Random.Range(0, exits.Length);
			int i = 0;
			float closestDist = float.MaxValue;
			foreach(GameObject exit in exits) {
				float dist = Vector3.Distance(start, exit.transform.position);
				if(dist < closestDist) {
					closest = i;
					closestDist = dist;
				}
				i++;
			}
		} while(pick == lastIndex || closest == pick);
		lastIndex = pick;
		return exits[pick];
	}
	
	public void CivvieAdd(GameObject civvie) {
		chaseObjects.Add(civvie);
	}
	
	/// <summary>
	/// Counts the evacuation, pays 1 cash and removes the civvie from chaseObjects so zombies
	/// retarget.
	/// </summary>
	private void CivvieGoal(GameObject civvie) {
		civviesEvaced++;
		cash++;
		if (levelType == LevelInfo.LevelType.CivvieExit) {
			//once close to completing, this will remove old ones to more zombies
			// can come on screen
			if (civviesToEvac - civviesEvaced == maxCivviesOnScreen - 1) {
				// With 10 to evacuate and a cap of 6, having 5 left lowers the cap to 5. The next
				// arrival leaves 4 against a cap of 5, which matches again, and so on downward.
				maxCivviesOnScreen--;
			}
		}
		currentCivviesOnScreen--;
		chaseObjects.Remove(civvie);
		if(civvieExitClip != null) {
			audio.PlayOneShot(civvieExitClip);
		}
	}
	
	/// <summary>
	/// A civvie going down ends the level as a failure, with the camera turned toward it.
	/// </summary>
	private void CivvieDown(Transform t) {
		Dead(t);
	}
	
	private void TargetKilled() {
		killed++;
	}
	
	private void TargetMissed() {
		//in shooting it's misses so count down from infinity
		killed--;
	}
	
	private void CancelSloMo() {
		Time.timeScale = 1f;
	}
	
	/// <summary>
	/// Adds to the count, pays 1 cash and pushes a timestamped entry for the meter.
	/// </summary>
	private void Headshot(HeadshotInfo info) {
		headshots++;
		cash++;
		headshotTimestamps.Push(info);
	}
	
	private void DoSloMo() {
		Time.timeScale = 0.2f;
		// Invoke runs on scaled time, so at a 0.2 time scale this 0.2-second delay lasts about one
		// real second.
		Invoke("CancelSloMo", 0.2f * 1f);
	}
	
	/// <summary>
	/// Passes the last critical entry (or null if there is none) and all entries to the player's
	/// BulletScript.
	/// </summary>
	private void SlowHeadshot(HeadshotInfo[] his) {
		HeadshotInfo critical = null;
		foreach(HeadshotInfo hi in his) {
			if(hi.critical) critical = hi;
		}
		BulletScript bulletScript = player.GetComponentInChildren<BulletScript>();
		bulletScript.HeadshotSloMo(critical, his, this);
	}
	
	/// <summary>
	/// After half a second, a weapon unlock appends the stored gun index to the comma-separated
	/// owned list, clears "unlock" and shows the gun's name for 5 seconds. An already-owned gun
	/// changes nothing. Any other case grants a 2-point score bonus.
	/// </summary>
	IEnumerator Unlocked(bool weapon) {
		yield return new WaitForSeconds(.5f);
		if(PlayerPrefs.HasKey("unlock") && weapon) {
			int gunIdx = PlayerPrefs.GetInt("unlock");
			string guns = PlayerPrefs.GetString("guns", "0,1");
			int[] currentGuns = AttachWeapons.GunsArray(guns);
			if(!AttachWeapons.Contains(currentGuns, gunIdx)) {
				// E.g. "0,1" with unlock 3 becomes "0,1,3".
				guns += "," + gunIdx;
				PlayerPrefs.SetString("guns", guns);
				PlayerPrefs.DeleteKey("unlock");
				PlayerPrefs.Save();
				toastEnd = Time.time + 5;
				contentToast = new GUIContent(attachWeapons.GetWeaponName(gunIdx) + " Unlocked", textureUnlock);
			}
		}
		else {
			toastEnd = Time.time + 5;
			contentToast = new GUIContent("Score +2");
			scoreBonus += 2;
		}
	}
	
	private void UnlockSurprise(bool weapon) {
		StartCoroutine(Unlocked(weapon));
	}
	
	/// <summary>
	/// With the defaults 20, 30 and 45, a multiplier-1 headshot taken 37.5 seconds ago adds 20 *
	/// (7.5 / 15) = 10. Five fresh ones reach 100, which triggers the surprise. Clearing the stack
	/// then drops the meter to 0 in the same call.
	/// </summary>
	private void HeadshotBar() {
		if(headshotScore >= 100) {
			StartCoroutine(Unlocked(PlayerPrefs.HasKey("unlock")));
			headshotTimestamps.Clear();
		}
		float endCooloff = Time.time - headshotCooloffTime;
		float startCooloff = Time.time - headshotCooloffEnd;
		float total = 0;
		foreach(HeadshotInfo hi in headshotTimestamps) {
			if(hi.time > endCooloff) {
				total += headshotContribution * hi.headshotMultiplier;
			}
			else if(hi.time > startCooloff) {
				total += headshotContribution * hi.headshotMultiplier * ((hi.time - startCooloff) / (endCooloff - startCooloff));
			}
			else {
				// Older entries lie further down the stack, so the scan ends here.
				break;
			}
		}
		headshotScore = total;
	}
	
	private void ZombieKilled() {
		currentOnScreen--;
		killed++;
		if (levelType == LevelInfo.LevelType.KillNumZombies) {
			//once close to completing, this will remove old ones to more zombies
			// can come on screen
			if (toKill - killed <= maxOnScreen - 1) {
				// With toKill 10 and a cap of 3, kills 8, 9 and 10 each lower the cap by one, so
				// the last zombies are not replaced.
				maxOnScreen--;
			}
		}
	}
	
	/// <summary>
	/// Keeps the best score per level key (-1 when none) and posts only a new best, passing the key
	/// as a number. The share text is set every time.
	/// </summary>
	private void SaveScore(int score) {
		FlurryWrapper.SendEvent("Completed Level " + Application.loadedLevelName);
		int currentScore = PlayerPrefs.GetInt(level, -1);
		if(score > currentScore) {
			PlayerPrefs.SetInt(level, score);
			dataMate.PostScore(PlayerPrefs.GetString("user"), score, Convert.ToInt32(level));
		}
		
		PlayerPrefs.SetString("heyzap", "Just got my high score of " + score + "% on " + PlayerPrefs.GetString("title"));
	}
	
	/// <summary>
	/// Hides the touch buttons and ammo displays and freezes the player. It sets both dead and
	/// levelOver so that OnGUI shows the failure box.
	/// </summary>
	private void Dead(Transform t) {
		
		TouchButton[] buttons = GameObject.Find("Manager").GetComponentsInChildren<TouchButton>();
		foreach(TouchButton button in buttons) {
			button.show = false;
		}
		AmmoDisplay[] displays = player.GetComponentsInChildren<AmmoDisplay>();
		foreach(AmmoDisplay display in displays) {
			display.show = false;
		}
		
		PlayerWeapons.playerActive = false;
		PlayerWeapons.canAim = false;
		player.BroadcastMessage("Freeze");
		if(t != null)
			PlayerWeapons.mainCam.transform.LookAt(t);
		
		if(levelType == LevelType.CivvieExit) {
			//turn on some big fat FOV baby
			AimMode.freeFOV = true;
			// An FOV of 3 zooms the main camera tightly onto t.
			PlayerWeapons.mainCam.camera.fieldOfView = 3;
		}

		PlayerWeapons.weaponCam.active = false;
		levelOver = true;
		dead = true;
	}
	
	/// <summary>
	/// Survival and Menu levels have no end condition here, so they end only through Dead. Once a
	/// level ends, the result box is drawn on every call until a button loads a scene.
	/// </summary>
	void OnGUI() {
		if(contentToast != null) {
			if(Time.time < toastEnd) {
				GUI.Label(rectToast, contentToast, skin.GetStyle("greenLabel"));
			}
			else {
				contentToast = null;
			}
		}
		if(headshotUnlock && !dead && !levelOver) {
			GUI.Label(rectBarRed, string.Empty, styleRedBar);
			if(headshotScore > 0) {
				// Score 50 on an 800-wide screen gives 0.5 * 400 = 200 pixels.
				rectBar.width = ((headshotScore / 100f) * (Screen.width/2));
				GUI.Label(rectBar, string.Empty, styleGreenBar);
			}
		}
		
		float currTime = 0;
		switch (levelType) {
			case LevelType.ShootingRange: 
				if (killed >= toKill) {
					levelOver = true;
				}
				break;
			case LevelType.Countdown: 
				currTime = endTime - Time.time;
				
				if (currTime < 0)
				{
					levelOver = true;
					currTime = 0;
				}
			break;
			case LevelType.KillNumZombies:
				if (killed >= toKill) {
					levelOver = true;
				}
			break;
			case LevelType.CivvieExit:
				if (civviesToEvac == civviesEvaced) {
					levelOver = true;
				}
			break;
		}
		
		if(dead || levelOver) {
			if(!cleanedUp) {
				BroadcastMessage("Hide", SendMessageOptions.DontRequireReceiver);
				int bullets = GunScript.bullets;
				SendMessage("SetAds", true);
				score = CalcScore(bullets, killed, headshots);
				player.BroadcastMessage("StopAiming", SendMessageOptions.DontRequireReceiver);
				// This slow time scale persists across scene loads, so each exit path below resets
				// it to 1.
				Time.timeScale = 0.05f;
	
				// Failed runs and runs without a level key are not saved.
				if(!dead && level != "-1") {
					SaveScore(score);
				}
				
				if(!dead) {
					// If every shot was a headshot, the headshot achievement flag is set.
					if(bullets == headshots && !PlayerPrefs.HasKey("acheivement_headhsot")) {
						PlayerPrefs.SetInt("acheivement_headhsot", 1);
					}
					
					if(killed > 0 && !PlayerPrefs.HasKey("acheivement_levelcomplete")) {
						PlayerPrefs.SetInt("acheivement_levelcomplete", 1);
					}
					int currentCash = PlayerPrefs.GetInt("cash", 0);
					currentCash += cash;
					PlayerPrefs.SetInt("cash", currentCash);
					
					// Unlocks the next level by creating its key with score 0, e.g. level "3"
					// creates "4". An existing key keeps its saved best.
					int next = Convert.ToInt32(level);
					string nextKey = string.Empty + (next + 1);
	
					if(!PlayerPrefs.HasKey(nextKey)) {
						PlayerPrefs.SetInt(nextKey, 0);
						PlayerPrefs.Save();
					}
					
					GameObject chopper = GameObject.Find("Chopper");
					if(chopper != null)
						chopper.BroadcastMessage("TakeOff");
				}
				else {
					FlurryWrapper.SendEvent("Failed Level " + Application.loadedLevelName);
				}
				
				cleanedUp = true;
			}
			
			if(level != "-1") {
				
				if(dead) {
					GUI.Box(box, failText, styleBox);
				}
				else {
					GUI.Box(box, passText, styleBox);
				}
				
				if(levelType == LevelType.Countdown) {
					GUI.Label(killsRect, "Misses\t\t\t\t\t\t" + (headshots - killed), styleSmallGreen);
				}
				else {
					GUI.Label(killsRect, "Kills\t\t\t\t\t\t\t" + killed, styleSmallGreen);
				}
				GUI.Label(shotsRect, "Shots\t\t\t\t\t\t" + GunScript.bullets, styleSmallGreen);
				GUI.Label(headshotsRect, "Headshots\t\t\t" + headshots, styleSmallGreen);
				if(!dead) {
					GUI.Label(scoreRect, "Score\t\t\t\t\t\t" + score + "%", styleSmallGreen);
				}
				
				if(GUI.Button(ok, contentOK, styleOK)) {
					audio.PlayOneShot(exitClip);
					Time.timeScale = 1;
					Application.LoadLevel("mainmenu");
				}
				if(GUI.Button(retry, contentRetry, styleOK)) {
					audio.PlayOneShot(exitClip);
					Time.timeScale = 1;
					Application.LoadLevel(Application.loadedLevel);
				}
			}
			else {
				Time.timeScale = 1;
				Application.LoadLevel("mainmenu");
			}
		}
		
		if(!dead && !levelOver) {
			switch (levelType) {
				case LevelType.Countdown: 
					if(currTime > 0) {
						// Drops the fraction, so 42.7 shows as 42.
						string strTime = currTime.ToString();
						int dot = strTime.IndexOf(".");
						if(dot > 0)
							strTime = strTime.Substring(0, strTime.IndexOf("."));
						GUI.Label(timeRect, string.Format("time:\t {0}", strTime), style);
					}
					break;
				case LevelType.ShootingRange: 
					GUI.Label(timeRect, string.Format("{0}/{1}", killed, toKill), style);
					break;
				case LevelType.KillNumZombies:
					if(show)
						GUI.Label(timeRect, string.Format("{0}/{1}", killed, toKill), style);
					break;
				case LevelType.CivvieExit:
					GUI.Label(timeRect, string.Format("{0}/{1}", civviesEvaced, civviesToEvac), style);
					break;
			}
		}
	}
	
	/// <summary>
	/// Weights kills per shot 4 to 1 against headshots per kill. 8 shots, 4 kills and 2 headshots
	/// give (0.5*4 + 0.5)/5 = 0.5, which is 50 plus scoreBonus. Headshots are capped at kills,
	/// negative kills count as 0, and zero shots or zero kills make that ratio 0.
	/// </summary>
	private int CalcScore(int shots, int kills, int headshots) {
		if(headshots > kills) headshots = kills;
		if(kills < 0) kills = 0;
		float killPerShots = shots == 0 ? 0 : ((float)kills / shots);
		float headshotPerKills = kills == 0 ? 0 : ((float)headshots / kills);
		float result = ((killPerShots * 4) + (headshotPerKills * 1)) / 5f;
		int finalScore = Mathf.FloorToInt(result * 100f);
		return finalScore + scoreBonus;
	}
}
