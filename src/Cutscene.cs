/*
 * Shows a title and instruction text, then loads the named scene after one second. Start stores
 * the title in PlayerPrefs, loads AndroidPurchases and lays out the labels. Only the title and
 * instructions are drawn; the LOADING rectangle just anchors them. The title is right-aligned to
 * that rectangle and starts 20 pixels above its bottom, and the instructions sit 20 pixels below
 * the title. Billing is stopped when the object is destroyed.
 */
using UnityEngine;

public class Cutscene : MonoBehaviour {
	public GUISkin skin;
	
	private GUIStyle styleLoading;
	private GUIStyle styleTitle;
	private GUIStyle styleInstructions;
	
	private Rect rectLoading;
	private Rect rectTitle;
	private Rect rectInstructions;
	
	private GUIContent contentLoading;
	private GUIContent contentTitle;
	private GUIContent contentInstructions;
	
	public string title;
	public string instructions;
	public string scene;
	
	// Use this for initialization
	void Start () {
		Invoke("LoadLevel", 1.0f);
		AndroidPurchases.Load();
		PlayerPrefs.SetString("title",title);
		styleLoading = skin.GetStyle("loading");
		styleTitle = skin.GetStyle("title");
		styleInstructions = skin.GetStyle("instructions");
		
		contentLoading = new GUIContent("LOADING");
		contentTitle = new GUIContent(title);
		contentInstructions = new GUIContent(instructions);
		
		Vector2 sizeLoading = styleLoading.CalcSize(contentLoading);
		Vector2 sizeTitle = styleTitle.CalcSize(contentTitle);
		Vector2 sizeInstructions = styleInstructions.CalcSize(contentInstructions);
		
		// Centered horizontally with its bottom at mid-screen: on an 800 by 480 screen with a 200
		// by 40 text size it spans x 300 to 500 and y 200 to 240.
		rectLoading = new Rect(Screen.width / 2 - sizeLoading.x / 2,Screen.height / 2 - sizeLoading.y,sizeLoading.x,sizeLoading.y);
		
		rectTitle = new Rect(rectLoading.x + rectLoading.width - sizeTitle.x,rectLoading.y + rectLoading.height - 20,sizeTitle.x,sizeTitle.y);
		rectInstructions = new Rect(rectLoading.x,rectTitle.y + rectTitle.height + 20,sizeInstructions.x,sizeInstructions.y);
	}

	void OnGUI () {
		GUI.Label(rectTitle,contentTitle,styleTitle);
		GUI.Label(rectInstructions,contentInstructions,styleInstructions);
	}
	
	void LoadLevel() {
		Application.LoadLevel(scene);
	}
	
	void OnDestroy() {
		AndroidPurchases.StopInAppBilling();
	}
}
