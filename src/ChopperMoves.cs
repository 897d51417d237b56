using UnityEngine;

public class ChopperMoves : MonoBehaviour {
	public Transform target;
	public float duration = 0.1f;
	bool update;
	// Use this for initialization
	void Start () {
		update = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(!update) {
			return;
		}
		transform.position = Vector3.Lerp(transform.position, target.position,Time.deltaTime * duration);
		
		if(Vector3.Distance(transform.position,target.position) < 0.1) {
			update = false;
		}
	}
	
	void TakeOff() {
		Debug.Log("take off!!!");
		
	}
}
