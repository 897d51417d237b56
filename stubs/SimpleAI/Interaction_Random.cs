// Stand-in for SimpleAI: NavGo sends the object to a random node; PatrolNodeReached there.
using UnityEngine;

public class Interaction_Random : MonoBehaviour {
	public GameObject[] nodes = new GameObject[0];
	private bool going;

	void NavGo () {
		if (nodes.Length == 0) return;
		GameObject node = nodes[Random.Range(0, nodes.Length)];
		GetComponent<PathAgentComponent>().RequestPath(node.transform.position);
		going = true;
		SendMessage("CivvieMoveAnim", SendMessageOptions.DontRequireReceiver);
	}

	void Update () {
		if (going && !GetComponent<PathAgentComponent>().HasActiveRequest()) {
			going = false;
			SendMessage("PatrolNodeReached", SendMessageOptions.DontRequireReceiver);
		}
	}
}
