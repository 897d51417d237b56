/*
 * Places the object tagged "Player" at a random entry of locations. Fly moves it, plays this
 * object's audio and broadcasts UnToggleAim.
 */
using UnityEngine;

public class PlayerFlyScript : MonoBehaviour
{
	
	Transform player;
	
	
	public Transform[] locations;
	
	// Use this for initialization
	void Start ()
	{
		player = GameObject.FindGameObjectWithTag("Player").transform;

		Transform t = locations[Random.Range(0, locations.Length)];
		player.position = t.position;
	}
	
	

	
	void Fly(Vector3 to) 
	{
		audio.Play();
		
		// Lerp clamps t at 1, so a value of 20 makes the move instant.
		player.position = Vector3.Lerp(player.position, to, 20f);
		BroadcastMessage("UnToggleAim");
	}
}
