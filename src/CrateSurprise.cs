/*
 * Keeps a crate in about 40 percent of loads, destroying the rest in Awake; its first ApplyDamage
 * may broadcast UnlockSurprise to the object named Manager and removes the crate five seconds
 * later.
 */
using UnityEngine;

public class CrateSurprise : MonoBehaviour {

	private bool hit;
	// Use this for initialization
	void Awake () {
		if(Random.value > 0.4f) {
			Inactive();
		}
	}
	
	void Start () {
	}
	
	private void Inactive() {
		DestroyObject(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void ApplyDamage() {
		
		if(hit == true) {
			return;
		}
		
		float rand = Random.value;
		
		if(rand <= 0.9f) {
			GameObject.Find("Manager").BroadcastMessage("UnlockSurprise",false);
		}else if(rand > 0.9f) {
			int unlock = PlayerPrefs.GetInt("unlock",-1);
			
			if(unlock > 0) {
				PlayerPrefs.SetInt("unlock",unlock);
				GameObject.Find("Manager").BroadcastMessage("UnlockSurprise",true);
			}
		}	
		
		hit = true;
		
		Invoke("Inactive",5);
	}
}
