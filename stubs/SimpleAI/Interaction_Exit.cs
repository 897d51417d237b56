// Stand-in for SimpleAI: walks to an exit and tells PatrolNodeReached there.
using UnityEngine;

public class Interaction_Exit : MonoBehaviour {
	public GameObject exit;
	public float startDelay = 1f;
	private bool going;

	public void setExit (GameObject node) {
		exit = node;
		going = true;
		GetComponent<PathAgentComponent>().RequestPath(node.transform.position);
	}

	void DelayedStart () {
		Invoke("Go", startDelay);
	}

	void Go () {
		setExit(exit);
	}

	void Update () {
		if (going && !GetComponent<PathAgentComponent>().HasActiveRequest()) {
			going = false;
			SendMessage("PatrolNodeReached", SendMessageOptions.DontRequireReceiver);
		}
	}
}
