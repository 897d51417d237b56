using UnityEngine;

public class RandomizeColor : MonoBehaviour {

	GUITexture me;
	float count;
	
	// Use this for initialization
	void Start () {
		me = gameObject.GetComponent<GUITexture>();
	}
	
	// Update is called once per frame
	void Update () {
		// Does nothing without a GUITexture. Otherwise picks a new colour about every 0.1 s, with
		// each channel kept within 0.1–0.9.
		if(me != null){
			count += Time.deltaTime;
			if(count > 0.1f) {
				count = 0;
				me.color = new Color(Random.Range(0.1f,0.9f),Random.Range(0.1f,0.9f),Random.Range(0.1f,0.9f));
			}
		}
	}
}
