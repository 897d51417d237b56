using UnityEngine;

public class LayoutTitle : MonoBehaviour {

	public GUISkin skin;
	
	private GUIStyle green;
	private GUIStyle orange;
	private GUIStyle red;
	private Rect zombie;
	private Rect game;
	private GUIContent contentWar;
	private GUIContent contentUrban;
	private GUIContent contentZombies;
	
	void  Start () {
		green = skin.GetStyle ("green");
		orange = skin.GetStyle ("orange");
		red = skin.GetStyle ("zombie");
		
		contentWar = new GUIContent ("GAME");
		contentUrban = new GUIContent ("ZOMBIE");
		contentZombies = new GUIContent ("zombies");
		
		Vector2 sw = green.CalcSize (contentWar);
		Vector2 su = orange.CalcSize (contentUrban);
		
		int r = 0;
		int d = 2;

		game = new Rect(Screen.width - sw.x - d, r, sw.x, sw.y);
		zombie = new Rect(game.x - su.x - d, r, su.x, su.y);
	}
	
	void  OnGUI () {
		GUI.Label (game, contentWar, green);
		GUI.Label (zombie, contentUrban, orange);
	}
}
