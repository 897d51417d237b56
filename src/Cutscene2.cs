/*
 * Runs the pre-level screen where the player picks weapons, then starts the level or goes back.
 * Awake loads purchases, caches the screen size, finds the gun buttons under the /guns object and
 * reads the owned gun indices from the "guns" preference. Start reads the level from "playing",
 * lays out the labels and calls ShowGuns, which drives each GunButton by broadcast messages.
 * Touches in the top quarter toggle owned guns, and CheckGo hides GO when none is selected. GO
 * saves the sorted selection to "gunsforlevel" and loads the level; purchase results come through
 * RefreshAfterPurchase or PurchaseError as a ten-second toast.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cutscene2 : MonoBehaviour
{
	public AudioClip chose;
	
	public GUISkin skin;
	public string[] titles;
	public string[] instructions;
	private GUIStyle styleTitle;
	private GUIStyle styleInstructions;
	private GUIStyle stylePlay;
	private Rect rectTitle, rectLoading, rectInstructions, rectPlay, rectBack, rectTip;
	private GUIContent contentTitle, contentInstructions, contentPlay, contentBack, contentLoading, contentTip;
	
	private int level;
	private string title;
	private string instruction;
		
	/// <summary>
	/// Cleared when a tap is accepted and set again by CoolOff 0.2 s later, so a finger held across
	/// frames toggles a gun only once.
	/// </summary>
	bool cooledOff = true;
	
	/// <summary>
	/// Per level (row index = level number), the gun indices that can be unlocked on that level.
	/// </summary>
	int[][] unlocks;
	/// <summary>
	/// Shows a failure toast in the top-left corner, sized to its text with the instructions style;
	/// OnGUI draws it for ten seconds from toastTime.
	/// </summary>
	private void PurchaseError() {
		toastTime = Time.time;
	    contentToast = new GUIContent ("Sorry, Purchase Error", bad);
		Vector2 v = styleInstructions.CalcSize(contentToast);
		rectToast = new Rect(0, 0, v.x, v.y);
	}	
	/// <summary>
	/// Shows a thank-you toast for each button still flagged buying and clears the flag. It then
	/// rereads the level and owned guns from preferences and reruns ShowGuns, so bought guns become
	/// selectable and lose their buy icon.
	/// </summary>
	private void RefreshAfterPurchase() {
		Debug.Log ("RefreshAfterPurchase found");
		foreach(GunButton g in gunButtons) {
			if (g.buying) {
				toastTime = Time.time;
		    	contentToast = new GUIContent ("Purchased " + g.name + ", Thanks.", good);
				Vector2 v = styleInstructions.CalcSize(contentToast);
				rectToast = new Rect(0, 0, v.x, v.y);
				g.buying = false;
			}
		}
		string playing = PlayerPrefs.GetString("playing", "0");
		// This local shadows the level field, which is not updated here.
		int level = int.Parse (playing);
		
		string gunstuffString = PlayerPrefs.GetString ("guns", "0,1");
		guns = AttachWeapons.GunsArray(gunstuffString);
		ShowGuns (level);
	}
	
	/// <summary>
	/// Per level, the gun indices offered for purchase; ShowGuns shows a buy icon only for those
	/// not yet owned.
	/// </summary>
	int[][] buys;
	GunButton[] gunButtons;
	/// <summary>
	/// Owned gun indices parsed from the "guns" preference, with "0,1" used when it is absent.
	/// </summary>
	int[] guns;
	
	/// <summary>
	/// Ends the analytics session when the app is paused or quits.
	/// </summary>
	void OnApplicationPause (bool paused) {
	    if (paused) {
			Debug.Log ("OnApplicationPause");
	       	FlurryWrapper.Stop();
	    }
	  }
	void OnApplicationQuit() {
		Debug.Log ("OnApplicationQuit");
		FlurryWrapper.Stop();
	}
	
	void Awake() {
		AndroidPurchases.Load();
		w = Screen.width;
		h = Screen.height;
		
		GameObject gunsObject = GameObject.Find ("/guns");
		
		// Update treats the length of this array as the number of screen columns.
		gunButtons = gunsObject.GetComponentsInChildren <GunButton>();
		
		string gunstuffString = PlayerPrefs.GetString ("guns", "0,1");
		guns = AttachWeapons.GunsArray(gunstuffString);
		
		// Nine rows, one per level from 0 to 8; level 0 unlocks nothing.
		unlocks = new int[][] {
			new int[] {},
			new int[] {3},
			new int[] {3},
			new int[] {2},
			new int[] {2},
			new int[] {2},
			new int[] {3},
			new int[] {3},
			new int[] {3},
		};
		buys = new int[][] {
			new int[] {2, 3, 4},
			new int[] {2, 3, 4},
			new int[] {2, 3, 4},
			new int[] {2, 3, 4},
			new int[] {2, 3, 4},
			new int[] {2, 3, 4},
			new int[] {2, 3, 4},
			new int[] {2, 3, 4},
			new int[] {2, 3, 4},
		};
	}
	
	void CoolOff() {
		cooledOff = true;
	}
	
	bool showGo = true;
	
	public Texture2D good;
	public Texture2D bad;
	
	private GUIContent contentToast;
	private Rect rectToast;
	private float toastTime;

	private int w;
	private int h;
	
	void Update () {
		int touches = Input.touches.Length;
		if (touches > 0) {
			for (int i = 0; i < touches; i++)
			{
				Touch touch = Input.touches[i];
				
				if (cooledOff) {
					// Touch y counts up from the bottom, so h - y is the distance from the top;
					// only touches in the top quarter pick a gun.
					if (h - touch.position.y < h*0.25f) {
						cooledOff = false;
						Invoke ("CoolOff", 0.2f);
						float numGuns = gunButtons.Length;
						// The width is split into equal columns, one per button. With w = 800 and
						// 5 buttons each column is 160 px, so a touch at x = 350 first passes at
						// edge 480 and gives gunIdx 2.
						float gunWidth = w / numGuns;
						
						float curGunSide = gunWidth;
						for (int gunIdx = 0; gunIdx < numGuns; gunIdx++) {
							if (touch.position.x < curGunSide) {
								// Only owned guns react: the column number must appear in guns,
								// and it is then matched against each button's index field.
								for (int g = 0; g < guns.Length; g++) {
									if (gunIdx == guns[g]) {
										foreach(GunButton go in gunButtons) {
					 						if (gunIdx == go.index) {
												// Chosen toggles the selection, so a second tap
												// deselects; CheckGo then decides whether GO is
												// shown.
												go.BroadcastMessage("Chosen");
												audio.PlayOneShot(chose);
												
												CheckGo ();
											}
										}
									}
								}
								// Stops at the first column whose right edge lies past the touch.
								break;
							}
							curGunSide += gunWidth;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// GO stays visible while at least one button reports On, meaning its green marker is active.
	/// </summary>
	void CheckGo () {
		foreach(GunButton go in gunButtons) {
			if (go.On()) {
				showGo = true;
				return;
			}
		}
		showGo = false;
	}
	
	/// <summary>
	/// Builds a comma list of the selected indices in ascending order; selecting buttons 3 and 0
	/// gives "0,3". At least one button must be selected, since Remove drops the last character as
	/// the trailing comma.
	/// </summary>
	private string GunsToString () {
		System.Text.StringBuilder gunstuff = new System.Text.StringBuilder ();
		ArrayList chosen = new ArrayList();
		foreach(GunButton g in gunButtons) {
			if (g.On()) {
				chosen.Add (g.index);
			}
		}		
		chosen.Sort ();
		foreach(int g in chosen) {
			gunstuff.Append (g);
			gunstuff.Append (",");
		}
		gunstuff.Remove (gunstuff.Length-1, 1);
		return gunstuff.ToString ();
	}
	
	/// <summary>
	/// Resets every button with Inactive, then applies only the unlocks and buys row equal to
	/// level. Last it marks owned guns: the first one found gets Chosen, which turns its green
	/// marker back on, and the rest get Active. Example: level 1 with guns {0,1} unlocks 3, shows
	/// buy icons on 2, 3 and 4, selects 0 and lights 1.
	/// </summary>
	private void ShowGuns (int level) {
		foreach(GunButton go in gunButtons) {
			go.BroadcastMessage("Inactive");
		}
		// Cleared first, then left holding the last unowned gun unlockable on this level, if there
		// is one.
		PlayerPrefs.DeleteKey ("unlock");
		for (int i = 0; i < unlocks.Length; i++) {
			if (i != level) {
				continue;
			}
			for (int i2 = 0; i2 < unlocks[i].Length; i2++) {
				foreach(GunButton go in gunButtons) {
					if (go.index == unlocks[i][i2] && !AttachWeapons.Contains(guns, unlocks[i][i2])) {
						go.BroadcastMessage("Unlock");
						PlayerPrefs.SetInt ("unlock", unlocks[i][i2]);
					}					
				}
			}				
		}
		for (int i = 0; i < buys.Length; i++) {
			if (i != level) {
				continue;
			}
			for (int i2 = 0; i2 < buys[i].Length; i2++) {
				foreach(GunButton go in gunButtons) {
					if (go.index == buys[i][i2] && !AttachWeapons.Contains(guns, buys[i][i2])) {
						go.BroadcastMessage("Buy");
					} else if (go.index == buys[i][i2]){
						go.BroadcastMessage ("NoBuy");
					}
				}				
			}				
		}
		bool foundonce = false;
		for (int i = 0; i < guns.Length; i++) {
			foreach (GunButton go in gunButtons) {
				if (go.index == guns[i]) {
					if (!foundonce) {
						go.BroadcastMessage("Chosen");
						foundonce = true;
					} else {
						go.BroadcastMessage("Active");
					}
				}
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		// titles and instructions must have an entry at this level index.
		string playing = PlayerPrefs.GetString("playing", "0");
		int level = int.Parse (playing);

		ShowGuns (level);
		
		Debug.Log ("... load level " + level);
		string title = titles[level];
		string instructions = this.instructions[level];
		
		PlayerPrefs.SetString ("title", title);
		
		styleTitle = skin.GetStyle("title");
		styleInstructions = skin.GetStyle("instructions");
		contentTitle = new GUIContent(title);
		contentInstructions = new GUIContent(instructions);
		Vector2 sizeTitle = styleTitle.CalcSize(contentTitle);
		Vector2 sizeInstructions = styleInstructions.CalcSize(contentInstructions);
		contentPlay = new GUIContent("GO");
		contentBack = new GUIContent("BACK");
		contentLoading = new GUIContent("LOADING");
		// GetTip advances the stored tip counter each time this screen starts.
		contentTip = new GUIContent(GetTip ());
		
		stylePlay = skin.GetStyle("button");
		
		Vector2 sizePlay = stylePlay.CalcSize(contentPlay);
		Vector2 sizeBack = stylePlay.CalcSize(contentBack);
		Vector2 sizeLoading = styleTitle.CalcSize(contentLoading);
		Vector2 sizeTip = styleInstructions.CalcSize (contentTip);
		
		// GO sits bottom-right with a 5 px margin and BACK shares its y on the left. LOADING and
		// the title are centered, the tip sits just under LOADING, and the instructions sit 5 px
		// under the title at its left edge.
		rectPlay = new Rect(w-sizePlay.x-5, h-sizePlay.y-5, sizePlay.x, sizePlay.y);
		rectBack = new Rect(0, rectPlay.y, sizeBack.x, sizeBack.y);
		rectLoading = new Rect(Screen.width/2-sizeLoading.x/2, Screen.height/2-sizeLoading.y/2, sizeLoading.x, sizeLoading.y);
		rectTip = new Rect(Screen.width/2-sizeTip.x/2, rectLoading.y+rectLoading.height, sizeTip.x, sizeTip.y);
		rectTitle = new Rect(Screen.width/2-sizeTitle.x/2, Screen.height/2-sizeTitle.y/2, sizeTitle.x, sizeTitle.y);
		rectInstructions = new Rect(rectTitle.x, rectTitle.y + rectTitle.height+5, sizeInstructions.x, sizeInstructions.y);
	}
	
	public string[] tips;
	/// <summary>
	/// Steps through tips across visits with the "tip" preference: from the default -1 the first
	/// call returns tips[0], and after the last index it wraps to 0 (with 3 tips, stored 2 gives
	/// 0). At least one tip is needed.
	/// </summary>
	string GetTip () {
		int tip = PlayerPrefs.GetInt("tip", -1);
		int newTip = 0;
		if (tip < tips.Length-1) {
			newTip = tip = tip+1;
		}
		PlayerPrefs.SetInt ("tip", newTip);
		return tips[newTip];
	}
	
	/// <summary>
	/// Set false once GO or BACK is pressed, so later frames draw only the loading text and tip.
	/// </summary>
	private bool show = true;
	void OnGUI () {
		if (show) {
			if (contentToast != null) {
				// A toast lasts ten seconds from toastTime and is then dropped.
				if (toastTime + 10 > Time.time) {
					GUI.Label (rectToast, contentToast, styleInstructions);
				} else {
					contentToast = null;
				}
			}
			GUI.Label (rectTitle, contentTitle, styleTitle);
			GUI.Label (rectInstructions, contentInstructions, styleInstructions);
			if (showGo) {
				if (GUI.Button (rectPlay, contentPlay, stylePlay)) {
					audio.PlayOneShot(chose);

					string gunstuff = GunsToString();
					
					Debug.Log ("gunsforlevel " + gunstuff);
					
					PlayerPrefs.SetString ("gunsforlevel", gunstuff);
					// Tells this object and its children to turn ads off before the level loads.
					BroadcastMessage("SetAds", false);

					show = false;
					HideGuns();
					// Scene names are "level" plus the "playing" value, such as "level3".
					Application.LoadLevel ("level" + PlayerPrefs.GetString("playing", "0"));
				}
			}
			if (GUI.Button (rectBack, contentBack, stylePlay)) {
				audio.PlayOneShot(chose);
				show = false;
				HideGuns ();
				Application.LoadLevel ("mainmenu");
			}
		} else {
			GUI.Label (rectLoading, contentLoading, styleTitle);
			GUI.Label (rectTip, contentTip, styleInstructions);
		}
	}
	
	/// <summary>
	/// Stops each GunButton rendering and drawing its GUI, so nothing covers the loading text.
	/// </summary>
	private void HideGuns () {
		foreach (GunButton go in gunButtons) {
			go.Hide ();
		}
	}
	
	/// <summary>
	/// Pairs with AndroidPurchases.Load in Awake.
	/// </summary>
	void OnDestroy () {
		AndroidPurchases.StopInAppBilling();
	}
}
