/*
 * Handles the player's death on the first trigger contact. It spawns deathSpray, broadcasts
 * CivvieDown with this transform to LevelInfo, plays a random death sound and fades the light
 * tagged "mainlight". Start also ignores collisions with every collider within 1.9 units.
 */
using UnityEngine;

public class PlayerBehaviour : MonoBehaviour
{
	
	public GameObject deathSpray;
	
	LevelInfo levelInfo;
	
	// Use this for initialization
	void Start ()
	{
		levelInfo = FindObjectOfType(typeof(LevelInfo)) as LevelInfo;
		
		Light[] lights = (Light[])FindObjectsOfType(typeof(Light));
		
		foreach(Light l in lights) {
			if("mainlight" == l.tag) {
				this.l = l;
			}
		}
		
		Collider myC = gameObject.collider;
		Collider[] closeC = Physics.OverlapSphere(transform.position, 1.9f);
		foreach(Collider c in closeC) {
			if(myC != c) {
				Physics.IgnoreCollision(myC, c);
			}
		}
		
	}
	
	void dim() {
		if(l.intensity > 0) {
			l.intensity -= 0.05f;
		}
	}
	
	void Attacked()
	{
		Debug.Log("attacked");
	}
	
	
	bool collided = false;
	public AudioClip[] deathSounds;
	
	
	Light l;
	
	void OnTriggerEnter(Collider other) {
		if(!collided) {
			Instantiate(deathSpray, transform.localPosition, Quaternion.identity);
			
			levelInfo.BroadcastMessage("CivvieDown", transform);
			
			if(l != null) {
				// Every 0.01 s after a 0.1 s delay, dim lowers the intensity by 0.05, so an
				// intensity of 1 reaches 0 in 20 calls, about 0.29 s.
				InvokeRepeating("dim", 0.1f, 0.01f);
			}
			
			audio.PlayOneShot(deathSounds[Random.Range(0, deathSounds.Length)]);
			
			collided = true;
		}
		
	}
}
