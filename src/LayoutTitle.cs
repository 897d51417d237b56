/*
 * Draws the title words GAME and ZOMBIE at the top-right edge of the screen. Start measures them
 * with the skin's styles and fixes their rectangles, and OnGUI draws them.
 */
using UnityEngine;

public class LayoutTitle : MonoBehaviour {

	public GUISkin skin;
	
	private GUIStyle green;
	private GUIStyle orange;
	private GUIStyle red;
	private Rect zombie;
	private Rect game;
	private GUIContent contentGame;
	private GUIContent contentZombie;
	private GUIContent contentZombies;
	
	void  Start () {
		green = skin.GetStyle ("green");
		orange = skin.GetStyle ("orange");
		red = skin.GetStyle ("zombie");
		
		contentGame = new GUIContent ("GAME");
		contentZombie = new GUIContent ("ZOMBIE");
		contentZombies = new GUIContent ("zombies");
		
		Vector2 sizeGame = green.CalcSize (contentGame);
		Vector2 sizeZombie = orange.CalcSize (contentZombie);
		
		int top = 0;
		int gap = 2;

		// Laid out right to left with 2-pixel gaps: on an 800-wide screen, widths 80 and 100 give
		// x values of 718 and 616.
		game = new Rect(Screen.width - sizeGame.x - gap, top, sizeGame.x, sizeGame.y);
		zombie = new Rect(game.x - sizeZombie.x - gap, top, sizeZombie.x, sizeZombie.y);
	}
	
	void  OnGUI () {
		GUI.Label (game, contentGame, green);
		GUI.Label (zombie, contentZombie, orange);
	}
}
