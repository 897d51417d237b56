/*
 * Spins the portal around Y. On ApplyDamage it broadcasts Fly with its position to the
 * PlayerFlyScript object and plays the particles of its child "Flare".
 */
using UnityEngine;

public class PlayerPortal : MonoBehaviour
{
	
	PlayerFlyScript playerFlyScript;
	
	ParticleSystem flare;
	
	
	public float rotationsPerMinute = 5.0f;
	
	// Use this for initialization
	void Start ()
	{
		playerFlyScript = FindObjectOfType(typeof(PlayerFlyScript)) as PlayerFlyScript;
		flare = transform.Find("Flare").particleSystem;
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Degrees per second are 360/60 = 6 per rotation per minute, so the default of 5 gives 30
		// degrees per second.
		transform.Rotate(0f, 6.0f * rotationsPerMinute * Time.deltaTime, 0f);
	}
	
	
	
	void ApplyDamage() {
		playerFlyScript.BroadcastMessage("Fly", transform.position);
		
		flare.Play();
	}
}
