/*
 * Draws a share menu with immediate-mode GUI: a toggle button at a screen anchor opens a rotated
 * bar holding two buttons that each open a link from urls. Update eases the shared rightSide
 * offset toward the open or closed target, and DrawButtons uses that offset both to place the bar
 * and to slide the buttons toward the toggle. UpdateSettings turns the alignment choice and offset
 * into the anchor and rotation pivot. Unlike the settings menu, it never changes timeScale or
 * audio.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class WebManager : MonoBehaviour
{
	
	public GUISkin skin;
	public Texture bar;
	private bool isShowing = false;
	
	private static WebManager _instance;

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
	/// Finds the scene object named "WebManager", or instantiates the Resources prefab of that name
	/// and renames it so later lookups succeed.
	/// </summary>
	public static WebManager Instance {
		get {
			if (_instance == null) {
				GameObject newactor = GameObject.Find ("WebManager");
				if (!newactor) {
					newactor = (GameObject)Instantiate (Resources.Load ("WebManager"));
					newactor.name = "WebManager";
				}
				_instance = newactor.GetComponent<WebManager> ();
			}
			
			return _instance;
		}
	}
	
	private Vector2 pivot = new Vector2 ();

	/// <summary>
	/// Entry 0 is the toggle icon and entries 1 and 2 are the link buttons, which open urls[0] and
	/// urls[1], so at least three textures and two urls are needed.
	/// </summary>
	public List<Texture> textures = new List<Texture>();
	public string[] urls = new string[]{"http://www.facebook.com","http://www.tweeter.com"};
	
	public float width = 50;
	float rightSide = -150;
	
	Rect bgrRect = new Rect ();
	Rect settingRect = new Rect ();
	
	public Vector2 offset = new Vector2 (0, 0);
	
	Vector2 cornerPos = new Vector2 (0, 0);
	Vector2 relatePosition = new Vector2 (0, 0);
	
	void Start ()
	{
		// This start offset is independent of the texture count; with three textures and width 50
		// it begins at -250 and Update eases it to the hidden target of -200.
		rightSide = -width * 5;
		if (Application.isEditor) {
			isShowing = true;
			// In the editor the panel starts open and stays open until the toggle is pressed.
			rightSide = -width;
		}
		
		UpdateSettings ();
	}
	
	void Update ()
	{
		if (isShowing)
			rightSide = Mathf.Lerp (rightSide, -width, 10 * Time.deltaTime);
		else
			rightSide = Mathf.Lerp (rightSide, -width * (textures.Count + 1), 10 * Time.deltaTime);
	}

	void OnGUI ()
{
		GUI.skin = skin;
		GUI.depth = -1;

		// Recomputing on every GUI event in the editor applies inspector and screen-size changes
		// immediately; builds use only the anchor from Start.
		if (Application.isEditor) {
				UpdateSettings ();
		}
		DrawButtons ();
	}
	
	void DrawButtons ()
{
		bgrRect.width = width * (textures.Count + 1);
		bgrRect.height = width + 10;
		bgrRect.x = rightSide + relatePosition.x;
		bgrRect.y = -bgrRect.height / 2 + relatePosition.y;
		
		settingRect.width = width;
		settingRect.height = settingRect.width;
		settingRect.x = -settingRect.width / 2 + relatePosition.x;
		settingRect.y = -settingRect.height / 2 + relatePosition.y;
		
		// Keeps the bar ending at least 10 px past the toggle's right edge even when the offset
		// would hide it completely.
		if (bgrRect.x + bgrRect.width < settingRect.x + settingRect.width)
				bgrRect.x = settingRect.x + settingRect.width + 10 - bgrRect.width;
		
		Matrix4x4 matrixBackup = GUI.matrix;
		// The rotation applies only to the bar texture; the matrix is restored so the buttons are
		// axis-aligned and placed along the angle by hand.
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
			
			// The (rightSide + width) term is 0 when fully open and negative while closing, which
			// draws the button back toward the toggle.
			rect1.x = rect.x - rect.width / 2 + (rightSide + width) * Mathf.Cos (angle * Mathf.PI / 180);
			rect1.y = rect.y - rect.height / 2 + (rightSide + width) * Mathf.Sin (angle * Mathf.PI / 180);
			
			Texture texture = textures [1];
			if (GUI.Button (rect1, new GUIContent (texture), "trans_button")) {
				Application.OpenURL(urls[0]);
			}
			
			// The next slot is one button width further along the bar's angle.
			rect.x += rect.width * Mathf.Cos (angle * Mathf.PI / 180);
			rect.y += rect.width * Mathf.Sin (angle * Mathf.PI / 180);
			
			rect1.x = rect.x - rect.width / 2 + (rightSide + width) * Mathf.Cos (angle * Mathf.PI / 180);
			rect1.y = rect.y - rect.height / 2 + (rightSide + width) * Mathf.Sin (angle * Mathf.PI / 180);
			
			texture = textures [2];
			if (GUI.Button (rect1, new GUIContent (texture), "trans_button")) {
				Application.OpenURL(urls[1]);
			}
		}

		Texture tex = textures[0];

		if (GUI.Button (settingRect, new GUIContent(tex), "trans_button")) {
			// Only this flag changes; the slide animation follows from Update.
			isShowing = !isShowing;
		}
	}
	
	void UpdateSettings ()
{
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
		// The pivot matches the anchor, so the bar rotates around the toggle's center.
		pivot = relatePosition;
	}
}
