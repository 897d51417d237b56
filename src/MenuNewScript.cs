/*
 * Draws one GUILayout button for every texture in levelTextures, in each of two rows, inside an
 * area inset by a margin. The buttons' click results are not read.
 */
using UnityEngine;

public class MenuNewScript : MonoBehaviour {
	
	/// <summary>
	/// The border is this fraction of the screen size on each axis.
	/// </summary>
	float margin = 0.05f;
	
	float w, h, borderW, borderH, btnW, btnH;
	
	Rect r;
	
	public Texture2D[] levelTextures;
	
	// Use this for initialization
	void Start () {
		w = Screen.width; h = Screen.height; borderW = w * margin; borderH = h * margin;
		// The area starts one margin in, but its width and height subtract only one margin, so it
		// reaches the right and bottom screen edges.
		r = new Rect(borderW, borderH, w - borderW, h - borderH);
		// Four buttons fit per row and two rows fit in the height, less 5 pixels each; on an
		// 800x480 screen, btnW = 720/4 - 5 = 175 and btnH = 432/2 - 5 = 211.
		btnW = (w-borderW*2)/4 - 5; btnH = (h - borderH*2)/2 - 5;
		Debug.Log("w, h, bw, bh, btnW, btnH" + w + " " + h + " " + borderW + " " + borderH + " " + btnW + " " + btnH);
		Debug.Log("r is " + r);
	}


    void OnGUI() {
        GUILayout.BeginArea(r);

        GUILayout.BeginVertical();
        GUILayout.BeginHorizontal();
        foreach (Texture2D t in levelTextures) {
            GUILayout.Button(t, 
				GUILayout.Width(btnW), 
				GUILayout.Height(btnH)
			);
        }

        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal();
        foreach (Texture2D t in levelTextures) {
            GUILayout.Button(t, 
				GUILayout.Width(btnW), 
				GUILayout.Height(btnH)
			);
        }
	
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
        GUILayout.EndArea();
    }


}
