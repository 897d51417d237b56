// Stand-in for the FPS kit: the scope overlay, hidden while the bullet camera flies.
using UnityEngine;

public class SprintDisplay : MonoBehaviour {
	public Texture2D scope;
	private bool noScope;

	void NoScope () {
		noScope = true;
	}

	void ScopeReset () {
		noScope = false;
	}

	void OnGUI () {
		if (!noScope && scope != null) GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), scope, ScaleMode.ScaleToFit);
	}
}
