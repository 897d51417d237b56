using UnityEngine;

public class Test : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		Invoke("foo", 3.0f);
	}
	
    void foo() 
	{ 
	}
}
