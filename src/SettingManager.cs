/*
 * Drives a pause/settings menu drawn with immediate-mode GUI: a toggle button sits at a screen
 * anchor, and a rotated bar slides out from it carrying store, sound, restart and home buttons.
 * Update eases the shared rightSide offset toward the open or closed target, and DrawButtons uses
 * that offset both to place the bar and to pull the buttons back toward the toggle. Opening the
 * menu freezes time after a short delay; every other action restores Time.timeScale to 1 before it
 * takes effect. UpdateSettings must run before drawing so that relatePosition and pivot hold the
 * anchor.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[ExecuteInEditMode]
public class SettingManager : MonoBehaviour
{

	public GUISkin skin;
	public Texture bar;
	private bool isShowing = false;

	private static SettingManager _instance;

	public float angle = 45;

	public enum AlignmentScreenpoint
	{
		TopLeft,
		TopMiddle,
		TopRight,
		LeftMiddle,
		RightMiddle,
		BottomLeft,
		BottomMiddle,
		BottomRight
	}
	public AlignmentScreenpoint ScreenpointToAlign = AlignmentScreenpoint.TopLeft;

	/// <summary>
	/// Lazily finds the scene object named "SettingManager"; if there is none, it instantiates the
	/// Resources prefab of that name and renames it so that later lookups find it by name.
	/// </summary>
	public static SettingManager Instance {
		get {
			if (_instance == null) {
				GameObject newactor = GameObject.Find ("SettingManager");
				if (!newactor) {
					newactor = (GameObject)Instantiate (Resources.Load ("SettingManager"));
					newactor.name = "SettingManager";
				}
				_instance = newactor.GetComponent<SettingManager> ();
			}

			return _instance;
		}
	}

	private Vector2 pivot = new Vector2 ();
	/// <summary>
	/// Indexed by position: 0 and 1 are the closed and open toggle icons, 2 is the store button, 3
	/// home, 4 and 5 sound on and off, and 6 restart, so the list needs at least seven entries.
	/// </summary>
	public List<Texture> textures = new List<Texture>();

	public float width = 50;
	float rightSide = -150;
	public float widthMultiplier = 8;

	Rect bgrRect = new Rect ();
	Rect settingRect = new Rect ();

	public Vector2 offset = new Vector2 (0, 0);

	Vector2 cornerPos = new Vector2 (0, 0);
	Vector2 relatePosition = new Vector2 (0, 0);

	void Start ()
	{
		// The hidden offset slides the whole bar left by its own length; with width 50 and
		// multiplier 8 that is -400, and shown it is -50.
		rightSide = -width * widthMultiplier;
		if (Application.isEditor) {
			isShowing = true;
			rightSide = -width;
		}

		UpdateSettings ();

		// In the editor the menu is computed as open but then marked closed, so the bar starts
		// extended and slides shut from the first Update.
		isShowing = false;
	}
	
	void Update ()
	{
		// Lerp with 10 * deltaTime closes about a sixth of the gap per frame at 60 fps; when
		// timeScale is 0, deltaTime is 0 and the slide stops where it is.
		if (isShowing)
			rightSide = Mathf.Lerp (rightSide, -width, 10 * Time.deltaTime);
		else
			rightSide = Mathf.Lerp (rightSide, -width * widthMultiplier, 10 * Time.deltaTime);
	}

	void OnGUI ()
{
		GUI.skin = skin;
		GUI.depth = -1;

		// Outside the editor the anchor is computed only in Start, so later changes to screen size
		// or alignment are not applied.
		if (Application.isEditor)
				UpdateSettings ();

		DrawButtons ();
	}

	void DrawButtons ()
{
		bgrRect.width = width * widthMultiplier;
		bgrRect.height = width + 10;
		bgrRect.x = rightSide + relatePosition.x;
		bgrRect.y = -bgrRect.height / 2 + relatePosition.y;
		
		settingRect.width = width * 1.5f;
		settingRect.height = settingRect.width;
		settingRect.x = -settingRect.width / 2 + relatePosition.x;
		settingRect.y = -settingRect.height / 2 + relatePosition.y;

		// Keeps the bar's right edge at least 10 px past the toggle's; with width 50, hidden
		// rightSide -400 would end at anchor.x, so x becomes anchor.x + 37.5 + 10 - 400.
		if (bgrRect.x + bgrRect.width < settingRect.x + settingRect.width)
				bgrRect.x = settingRect.x + settingRect.width + 10 - bgrRect.width;


		Matrix4x4 matrixBackup = GUI.matrix;
		// Only the bar texture is rotated; restoring the matrix afterward leaves the buttons
		// axis-aligned, placed along the same angle with cos and sin instead.
		GUIUtility.RotateAroundPivot (angle, pivot);
		GUI.DrawTexture (bgrRect, bar);
		GUI.matrix = matrixBackup;

		Rect rect = new Rect ();
		rect.width = width;
		rect.height = rect.width;
		if (isShowing) {
			Rect rect1 = new Rect (rect.x, rect.y, rect.width, rect.height);
			rect.x = settingRect.x + settingRect.width * (0.5f + Mathf.Cos (angle * Mathf.PI / 180));
			rect.y = settingRect.y + settingRect.width * (0.5f + Mathf.Sin (angle * Mathf.PI / 180));
	
			// When fully open, rightSide + width is 0 and the button sits at its slot; while
			// sliding shut, the negative term pulls it back along the angle toward the toggle.
			rect1.x = rect.x - rect.width / 2 + (rightSide + width) * Mathf.Cos (angle * Mathf.PI / 180);
			rect1.y = rect.y - rect.height / 2 + (rightSide + width) * Mathf.Sin (angle * Mathf.PI / 180);

			if (GUI.Button (rect1, new GUIContent (textures [2]), "trans_button")) {
					Application.OpenURL ("market://details?id=com.example.zombiegame");
			     }

			rect.x += rect.width * Mathf.Cos (angle * Mathf.PI / 180);
			rect.y += rect.width * Mathf.Sin (angle * Mathf.PI / 180);
			
			rect1.x = rect.x - rect.width / 2 + (rightSide + width) * Mathf.Cos (angle * Mathf.PI / 180);
			rect1.y = rect.y - rect.height / 2 + (rightSide + width) * Mathf.Sin (angle * Mathf.PI / 180);
			
			Texture texture;
			if (GameManager.isSoundOn) {
				texture = textures [4];
			} else {
				texture = textures [5];
			}
			if (GUI.Button (rect1, new GUIContent (texture), "trans_button")) {
				GameManager.isSoundOn = !GameManager.isSoundOn;
				// isMute is toggled separately from isSoundOn rather than derived from it.
				GameManager.isMute=!GameManager.isMute;
				if(GameManager.isSoundOn){
					AudioListener.pause=false;
					AudioListener.volume=1f;
				}
				else{
					AudioListener.pause=true;
					AudioListener.volume=0f;
				}
				isShowing = !isShowing;
				CancelInvoke("Pause");
				// Resetting time here undoes the pause scheduled when the menu opened.
				Time.timeScale = 1;

			}

			rect.x += rect.width * Mathf.Cos (angle * Mathf.PI / 180);
			rect.y += rect.width * Mathf.Sin (angle * Mathf.PI / 180);
			
			rect1.x = rect.x - rect.width / 2 + (rightSide + width) * Mathf.Cos (angle * Mathf.PI / 180);
			rect1.y = rect.y - rect.height / 2 + (rightSide + width) * Mathf.Sin (angle * Mathf.PI / 180);
			
			if (GUI.Button (rect1, new GUIContent (textures [6]), "trans_button")) {
				Debug.Log ("restart button pressed");
				CancelInvoke("Pause");
				// Time must run again before MyLoadLevel, because WaitForSeconds counts scaled
				// time and would never finish at timeScale 0.
				Time.timeScale=1;
				StartCoroutine(MyLoadLevel(2, Application.loadedLevel));
			}

			rect.x += rect.width * Mathf.Cos (angle * Mathf.PI / 180);
			rect.y += rect.width * Mathf.Sin (angle * Mathf.PI / 180);
			
			rect1.x = rect.x - rect.width / 2 + (rightSide + width) * Mathf.Cos (angle * Mathf.PI / 180);
			rect1.y = rect.y - rect.height / 2 + (rightSide + width) * Mathf.Sin (angle * Mathf.PI / 180);
			
			if (GUI.Button (rect1, new GUIContent (textures [3]), "trans_button")) {
				Debug.Log ("home button pressed");
				CancelInvoke("Pause");
				Time.timeScale=1;	
				StartCoroutine(MyLoadLevel(2, 1));
			}
		}

		Texture tex = isShowing ? textures [1] : textures [0];

		if (GUI.Button (settingRect, new GUIContent(tex), "trans_button")) {
			isShowing = !isShowing;
			if(isShowing)
				Invoke("Pause",0.5f);
			else {
				CancelInvoke("Pause");
				Time.timeScale = 1;
			}
		}
	}

	void Pause ()
	{
		Time.timeScale = 0;
	}

	IEnumerator MyLoadLevel (float delay, int level)
	{
		yield return new WaitForSeconds(delay);
		Application.LoadLevel(level);
	}

	void UpdateSettings ()
{
		// Example: BottomRight on an 800x480 screen with offset (-40, -40) gives an anchor of
		// (760, 440).
		switch (ScreenpointToAlign) {
		case AlignmentScreenpoint.TopLeft:	
			cornerPos = new Vector2 (0, 0);
			break;
		case AlignmentScreenpoint.TopMiddle:
			cornerPos = new Vector2 (Screen.width / 2f, 0);
			break;
		case AlignmentScreenpoint.TopRight:
			cornerPos = new Vector2 (Screen.width, 0);
			break;
		case AlignmentScreenpoint.LeftMiddle:
			cornerPos = new Vector2 (0, Screen.height / 2f);
			break;
		case AlignmentScreenpoint.RightMiddle:
			cornerPos = new Vector2 (Screen.width, Screen.height / 2f);
			break;
		case AlignmentScreenpoint.BottomLeft:
			cornerPos = new Vector2 (0, Screen.height);
			break;
		case AlignmentScreenpoint.BottomMiddle:
			cornerPos = new Vector2 (Screen.width / 2f, Screen.height);
			break;
		case AlignmentScreenpoint.BottomRight:
			cornerPos = new Vector2 (Screen.width, Screen.height);
			break;
		default:
			break;
		}
		
		relatePosition = cornerPos + offset;
		// The pivot equals the anchor, so the bar rotates about the toggle button's center.
		pivot = relatePosition;
	}
}
