/*
 * Each frame counts the touches that have not ended or been cancelled, and logs when more than one
 * finger is down.
 */
using UnityEngine;

public class TestMulti : MonoBehaviour
{
	
	// Update is called once per frame
	void Update ()
	{
		int count = 0;
		foreach(Touch t in Input.touches) {
			if(t.phase != TouchPhase.Ended 
				&& t.phase != TouchPhase.Canceled) {
				count++;
			}
		}
		
		if(count > 1) {
			Debug.Log("User has " + count + " finger(s) touching the screen");	
		}
		
	}
		
	
}
