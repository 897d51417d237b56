/*
 * Turns a menu object into the entry for the level named in scene. Start finds the child
 * TextMeshes named "locked" and "score". If PlayerPrefs has a key for the scene, the stored number
 * is shown and the "locked" text is filled in through LevelInfo; otherwise the collider is
 * switched off and the score text is hidden. When an ApplyDamage hit lands on this object, it
 * waits 1.5 s, stores the scene under "playing" and loads "cutscene".
 */
using UnityEngine;
using System.Collections;

public class MenuLevelScript : MonoBehaviour
{
	
	public string scene;
	
	LevelInfo levelInfo;
	
	// Use this for initialization
	void Start ()
	{
		levelInfo = FindObjectOfType(typeof(LevelInfo)) as LevelInfo;

		TextMesh locked = null, score = null;
		TextMesh[] texts = gameObject.GetComponentsInChildren<TextMesh>();
		foreach(TextMesh t in texts) {
			if("locked" == t.name) {
				locked = t;
			} else if("score" == t.name) {
				score = t;
			}
		}

		if(PlayerPrefs.HasKey(scene)) {
			if(score != null) {
				int s = PlayerPrefs.GetInt(scene, 0);
				// A stored value of 0 or less shows "PLAY"; for example, 73 shows "73%".
				if(s <= 0) {
					score.text = "PLAY";
				} else {
					score.text = "" + s + "%";
				}
			}
			if(locked != null) {
				SetHiScore(locked);
			}
		} else {
			gameObject.collider.enabled = false;
			
			if(score != null)
				score.gameObject.active = false;
		}
	}
	
	void SetHiScore (TextMesh tm)
	{
		tm.text = "..";
		levelInfo.dataMate.PutHiScore(tm, scene);
	}
	
	void ApplyDamage (HeadshotInfo hi)
	{
		RaycastHit hit = hi.hit;
		if (hit.transform.name == transform.name) {
			StartCoroutine(MyLoadLevel(1.5f));
		}
	}
	
	IEnumerator MyLoadLevel (float delay)
	{
		yield return new WaitForSeconds(delay);
		PlayerPrefs.SetString("playing", scene);
		GameObject.Find("Manager")
				.BroadcastMessage("SetAds", false);
		Application.LoadLevel("cutscene");
	}
}
