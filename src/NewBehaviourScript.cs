using UnityEngine;

public class NewBehaviourScript : MonoBehaviour {

	public GameObject ballGreen;
	public string ballGreenPath = "fps/bradavio/prefabs/greenball";
	
	// Use this for initialization
	void Start () {
		ballGreen = Network.Instantiate(Resources.Load(ballGreenPath), Vector3.zero, Quaternion.identity, 0) as GameObject;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
