/*
 * Spins obj about Z at rate degrees per second. The object is destroyed on Awake while "numplays"
 * is below 5. The first ApplyDamage opens a fixed URL after 3 s, and hit blocks any repeats.
 */
using UnityEngine;

public class RotateObj : MonoBehaviour
{
	
	public GameObject obj;
	
	public float rate = 30f;
	
	bool hit = false;
	
	void Awake() {
		int numPlays = PlayerPrefs.GetInt("numplays", 0);
		
		if(numPlays < 5) {
			Destroy(this.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		obj.transform.Rotate(0, 0, rate * Time.deltaTime);
	}
	
	void ApplyDamage() {
		if(!hit) {
			hit = true;
			Invoke("GoRate", 3.0f);
		}
	}

	void GoRate() {
		hit = true;
		Application.OpenURL("market://details?id=com.bradavio.diezombiedie");
	}
}
