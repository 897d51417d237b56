/*
 * Looks up the id under "level" + level in LevelInfo.leaderboards, and passes it to
 * Leaderboard.Show when a hit lands on an object with this name.
 */
using UnityEngine;

public class ShowLeaderboard : MonoBehaviour
{
	
	public int level;
	string heyzapLeaderboardId;
	
	// Use this for initialization
	void Start () {
		heyzapLeaderboardId = LevelInfo.leaderboards["level" + level];
	}
	
	void ApplyDamage(HeadshotInfo hi) 
	{
		RaycastHit hit = hi.hit;
		if(hit.transform.name == transform.name) {
			Leaderboard.Show(heyzapLeaderboardId);
		}
	}
}
