/*
 * Plays alarm when a collider whose tag starts with "z" enters, at most once per cooloffSeconds.
 */
using UnityEngine;

public class ProximityAlarm : MonoBehaviour
{
	public AudioClip alarm;
	
	public float cooloffSeconds;
	float lastPlayedSeconds;
	
	// Use this for initialization
	void Start ()
	{
		if(cooloffSeconds < 0) {
			Debug.Log("cooloffSeconds < 0");
		}
		// Starting one cooloff in the past lets the first entry pass at once.
		lastPlayedSeconds = -cooloffSeconds;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	void play() {
		audio.PlayOneShot(alarm);
		lastPlayedSeconds = Time.time; 
	}
	
	void OnTriggerEnter(Collider c) {
		if(Time.time > (lastPlayedSeconds + cooloffSeconds) && c.tag.StartsWith("z") && alarm != null) {
			// Cancelling before the new Invoke turns a burst of entries into one play, 0.1 s after
			// the last entry.
			CancelInvoke("play");
			Invoke("play", 0.1f);

		} 
	}
	

}
