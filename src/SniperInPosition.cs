using UnityEngine;

public class SniperInPosition : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider collider)
	{
		collider.transform.root.BroadcastMessage("InPosition");		
	}
}
