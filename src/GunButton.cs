/*
 * Drives one weapon slot of the weapon-choice screen by broadcast messages. Inactive, Active and
 * Chosen set its "active" light and "green" marker, and Unlock, Buy and NoBuy set its icons. On
 * reads the green marker as the selection. OnGUI draws the icons, starts a purchase and sets
 * buying, and shows an explanation for locked items.
 */
using UnityEngine;
using System.Collections;

public class GunButton : MonoBehaviour {
	GameObject lighton;
	GameObject green;
	
	void Awake () {
		styleText = skin.GetStyle("instructions");
		styleButton = skin.GetStyle("button");
		styleBox = skin.GetStyle("box");
		lighton = transform.FindChild ("active").gameObject;
		green = transform.FindChild ("green").gameObject;

		contentUnlock = new GUIContent (unlock);
		// Icons are placed by index in fifths of the screen width: with width 800, index 2 and a
		// 64 px icon, x = 320 + 64 - 5 = 379. The unlock texture must be set, since its size is
		// read here and also sizes the buy icon.
		rectUnlock = new Rect (
			Screen.width * (index / 5.0f) + contentUnlock.image.width - 5, 
			Screen.height*0.3f, 
			contentUnlock.image.width,
			contentUnlock.image.height
		);
		
		contentBuy = new GUIContent (buy);
		rectBuy = new Rect (
			rectUnlock.x + rectUnlock.width + 15,
			rectUnlock.y,
			contentUnlock.image.width,
			contentUnlock.image.height
		);
		
		contentUnlockExplain = new GUIContent ("Unlock this item by Filling\nthe Headshot Bar");
		contentUnlockOK = new GUIContent ("OK");
		Vector2 size = styleText.CalcSize (contentUnlockExplain);
		Vector2 size2 = styleButton.CalcSize(contentUnlockOK);
		// The explanation is centered, OK sits 10 px below it, and the box pads both by 10 px.
		rectUnlockExplain = new Rect (Screen.width/2 - size.x/2, Screen.height/2 - size.y/2, size.x, size.y);
		rectUnlockOK = new Rect (Screen.width/2 - size2.x/2, rectUnlockExplain.y + rectUnlockExplain.height + 10, size2.x, size2.y);
		rectUnlockBox = new Rect (rectUnlockExplain.x - 10, rectUnlockExplain.y-10, rectUnlockExplain.width+20, rectUnlockExplain.height + rectUnlockOK.height+20);
	}
	
	void Rotate () {
		StartCoroutine (Rot());
	}
	
	bool turning;
	/// <summary>
	/// Spins 559.9 degrees about z at 60 degrees per second, about 9.3 s, one step per frame.
	/// turning makes calls during a spin do nothing, and Mathf.Min trims the last step.
	/// </summary>
	IEnumerator Rot () {
        float angle = 559.9f;
		float speed = 60;
		if (!turning) {
			turning = true;
	        // Turn a step further, until the whole angle is done.
	        var degrees = Mathf.Abs(angle);
	        while (degrees > 0) {
	            var dt = speed * Time.deltaTime;
	            transform.rotation = Quaternion.Euler(0, 0, Mathf.Min(dt, degrees)) * transform.rotation;
	            degrees -= dt;
	            yield return null;
	        }
			turning = false;
		}
	}
	
	public int index;
	public string name;
	public Texture2D unlock;
	public Texture2D buy;
	public Texture2D wait;
	private GUIContent contentUnlock;
	private GUIContent contentBuy;
	private Rect rectUnlock;
	private Rect rectBuy;
	private bool showBuy;
	private bool showUnlock;
	void Unlock () {
		if (unlock != null) {
			showUnlock = true;
		}
	}
	void Buy () {
		if (buy != null) {
			showBuy = true;
		}
	}
	void NoBuy () {
		if (buy != null) {
			showBuy = false;
		}
	}
	void Inactive () {
		lighton.active = false;
		green.active = false;
	}
	void Active () {
		lighton.active = true;
	}
	/// <summary>
	/// Toggles green, so a second Chosen deselects, while the light stays on.
	/// </summary>
	void Chosen () {
		lighton.active = true;
		green.active = !green.active;
	}
	
	private GUIContent contentUnlockExplain, contentUnlockOK;
	private Rect rectUnlockBox, rectUnlockExplain, rectUnlockOK;
	bool explain;
	
	public GUISkin skin;
	private GUIStyle styleText, styleButton, styleBox;
	void OnGUI () {
		GUI.depth = 0;

		if (show) {
			if (showUnlock) {
				if (GUI.Button (rectUnlock, contentUnlock)) {
					explain = true;
				}
			}
			if (showBuy) {
				if (GUI.Button (rectBuy, contentBuy)) {
					string gun = string.Empty;
					// Indices 1 to 4 map to product names; any other index sends an empty name.
					switch (index) {
					case 1:
						gun = "shotgun";
						break;
					case 2:
						gun = "rifle";
						break;
					case 3:
						gun = "sniper";
						break;
					case 4:
						gun = "ak47";
						break;
					}
					buying = true;
					AndroidPurchases.PurchaseItem (gun);
				}
			}
			if (explain) {
				GUI.Box (rectUnlockBox, string.Empty, styleBox);
				GUI.Label (rectUnlockExplain, contentUnlockExplain, styleText);
				if (GUI.Button (rectUnlockOK, contentUnlockOK, styleButton)) {
					explain = false;
				}
			}
		}
	}
	
	public bool show = true;
	
	public bool On () {
		return green.active;
	}
	
	public bool buying;
	/// <summary>
	/// While buying, the buy icon is swapped for the wait texture if one is set.
	/// </summary>
	void ResultOK () {
		if (buying) {
			if (wait != null) {
				contentBuy = new GUIContent(wait);
			}
		}
	}
	
	/// <summary>
	/// Hides all child renderers and stops OnGUI drawing through show.
	/// </summary>
	public void Hide () {
		Renderer[] renderers = gameObject.GetComponentsInChildren <Renderer>();
		
		foreach(Renderer r in renderers){
			r.enabled = false;
		}

		show = false;
	}
}
