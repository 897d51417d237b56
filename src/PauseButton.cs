using UnityEngine;

public class PauseButton : MonoBehaviour
{
	
	public Font fontLarge, fontSmall;
	
	Rect rect;
	
	public GUISkin guiSkin;
	
	GUIStyle style;
	
	public string label;
	
	// Use this for initialization
	void Start ()
	{
		rect = new Rect(Screen.width - 200, Screen.height - 100, 200, 100);
		
		style = guiSkin.GetStyle("button");
		
		style.font = (Screen.width > 480) ? fontLarge : fontSmall;
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
