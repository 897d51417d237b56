/*
 * Sends scores to a remote score service and reads back a per-scene high-score table, with each
 * request run as a coroutine. A failed post keeps the best failed score per level in PlayerPrefs
 * under "unsaved_<level>", and PostUnsaved resends and deletes those entries. The table is fetched
 * once per instance, cached in data and reused by later PutHiScore calls.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Text;

using UnityEngine;

public class DataMate : MonoBehaviour {
	public void PostScore(string user, int score, int level) {
		StartCoroutine(post(user, score, level));
	}
	
	/// <summary>
	/// Each leaderboard key must hold the level number after its first five characters, so "level3"
	/// gives 3. The key is deleted before posting, and a new failure writes it back in post.
	/// </summary>
	public void PostUnsaved() {
		foreach (string scene in LevelInfo.leaderboards.Keys) {
			int level = Convert.ToInt32(scene.Substring(5));
			string key = "unsaved_" + level;
			if (PlayerPrefs.HasKey (key)) {
				int score = PlayerPrefs.GetInt (key);
				PlayerPrefs.DeleteKey (key);
				PostScore(PlayerPrefs.GetString("user"), score, level);
			}
		}
	}
	
	public void PutHiScore (TextMesh mesh, string scene) {
		StartCoroutine(put (mesh, scene));
	}
	
	string data;
	/// <summary>
	/// On a fetch error the mesh stays unchanged and data stays null, so the next call fetches
	/// again. The table is lines of "scene,percent"; the mesh shows "0%" unless a line matches
	/// scene, and the last match wins.
	/// </summary>
	IEnumerator put (TextMesh mesh, string scene) {
		if (data == null) {
			WWW hs_get = new WWW("http://www.scores.example/apps/elitesniper/score.php");
			
		    yield return hs_get;
			if (hs_get.error != null)
			{
		        Debug.Log("Error getting the high score: " + hs_get.error);
				yield break;
		    } else {
				data = hs_get.text;
			}
		}
		
		mesh.text = "0%";
		
		string[] lines = data.Split (new char[] {'\n'});
		foreach (string line in lines) {
			string[] kv = line.Split (new char[] {','});
			if (kv != null && kv.Length == 2) {
				string s = kv[0];
				string hs = kv[1];
				if (scene == s) {
		        	mesh.text = hs + "%";
				}
			}
		}
	}
	
	IEnumerator post(string user, int score, int level) {
		// The request carries a lowercase MD5 of user, score, level and a fixed suffix, so the
		// service can check the values.
		string hash = CalculateMD5Hash(user + score + level + "YOUR_SCORE_SECRET");
		hash = hash.ToLower ();
		
		string post_url = "http://www.scores.example/apps/elitesniper/addscore.php?" + "user=" + WWW.EscapeURL(user) + "&score=" + score + "&level=" + level + "&hash=" + hash;
		
        WWW hs_post = new WWW(post_url);
		
        yield return hs_post;
		
        if (hs_post.error != null)
        {
            Debug.Log("There was an error posting the high score: " + hs_post.error);
			
			// Only the highest failed score per level is kept: stored 70 and failed 85 leaves 85.
			string key = "unsaved_" + level;
			if (PlayerPrefs.HasKey (key)) {
				int anotherScore = PlayerPrefs.GetInt (key);
				if (anotherScore < score) {
					PlayerPrefs.SetInt (key, score);
				}
			} else {
				PlayerPrefs.SetInt (key, score);
			}
		}
    }
	
	private string CalculateMD5Hash(string input)
	{
	    // step 1, calculate MD5 hash from input
	    MD5 md5 = System.Security.Cryptography.MD5.Create();
	    // The input is encoded as ASCII, and the digest is printed as 32 uppercase hex digits, two
	    // per byte.
	    byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
	    byte[] hash = md5.ComputeHash(inputBytes);
	 
	    // step 2, convert byte array to hex string
	    StringBuilder sb = new StringBuilder();
	    for (int i = 0; i < hash.Length; i++)
	    {
	        sb.Append(hash[i].ToString("X2"));
	    }
	    return sb.ToString();
	}	
}
