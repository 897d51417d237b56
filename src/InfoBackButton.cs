/*
 * Shows the info page: centered text over three bottom buttons that each play a click sound. Back
 * loads the main menu, and the other two open external pages. Start records a page view and an
 * event, and pause or quit ends the analytics session.
 */
using UnityEngine;

public class InfoBackButton : MonoBehaviour {
	public string txtBack = "Back";
	public string txtPlay = "Rate Game";
	public string txtFeedback = "Feedback";
	public string txtMain;
	
	private Rect rectBack, rectPlay, rectFeedback, rectMain;
	private GUIContent contentBack, contentPlay, contentFeedback, contentMain;
	public GUISkin skin;
	private GUIStyle styleButton, styleText;

	public AudioClip button;
	
	void OnApplicationPause (bool paused) {
	    if (paused) {
	       FlurryWrapper.Stop ();
	    }
	  }
	void OnApplicationQuit() {
		FlurryWrapper.Stop ();
	}
	
	void Start () {
		FlurryWrapper.PageView();
		FlurryWrapper.SendEvent("Show Info page");
		styleButton = skin.GetStyle("button");
		// Text uses the skin's "label" style and buttons its "button" style; every rectangle is
		// sized with CalcSize from these.
		styleText = skin.GetStyle("label");
		contentBack = new GUIContent (txtBack);
		contentPlay = new GUIContent (txtPlay);
		contentFeedback = new GUIContent (txtFeedback);
		contentMain = new GUIContent (txtMain);
		
		Vector2 sizeBack = styleButton.CalcSize(contentBack);
		Vector2 sizePlay = styleButton.CalcSize (contentPlay);
		Vector2 sizeFeedback = styleButton.CalcSize (contentFeedback);
		Vector2 sizeMain = styleText.CalcSize (contentMain);
		// Back sits in the bottom-right corner, the rate button bottom-left and Feedback centered,
		// all on Back's row; the text is centered on screen.
		rectBack = new Rect(Screen.width-sizeBack.x, Screen.height-sizeBack.y, sizeBack.x, sizeBack.y);
		rectPlay = new Rect(0, rectBack.y, sizePlay.x, sizePlay.y);
		rectFeedback = new Rect(Screen.width/2-sizeFeedback.x/2, rectBack.y, sizeFeedback.x, sizeFeedback.y);
		rectMain = new Rect (Screen.width/2-sizeMain.x/2, Screen.height/2-sizeMain.y/2, sizeMain.x, sizeMain.y);
	}
	void OnGUI () {
		GUI.Label (rectMain, contentMain, styleText);
		if (GUI.Button (rectBack, contentBack, styleButton)) {
			audio.PlayOneShot (button);
			Application.LoadLevel ("mainmenu");
		}
		if (GUI.Button (rectPlay, contentPlay, styleButton)) {
			audio.PlayOneShot (button);
			Application.OpenURL ("market://details?id=com.example.zombiegame");
		}
		if (GUI.Button (rectFeedback, contentFeedback, styleButton)) {
			audio.PlayOneShot(button);
			Application.OpenURL ("https://docs.google.com/spreadsheet/viewform?formkey=YOUR_FORM_KEY");
		}
	}
}
