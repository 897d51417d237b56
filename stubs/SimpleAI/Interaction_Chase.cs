// Stand-in for SimpleAI: chases an object; within arrival it attacks (Attack to itself, Attacked to the
// target), once a second at most.
using UnityEngine;

public class Interaction_Chase : MonoBehaviour {
	public float arrival = 1.5f;
	public float attackEvery = 1f;
	private GameObject chase;
	private float lastAttack = -1000f;

	void UpdateChaseObject (GameObject target) {
		chase = target;
	}

	void Update () {
		if (chase == null) return;
		PathAgentComponent agent = GetComponent<PathAgentComponent>();
		// The reach is measured on the ground plane, as the path agents move.
		Vector3 to = chase.transform.position - transform.position;
		to.y = 0;
		if (to.magnitude <= arrival) {
			if (agent != null) agent.CancelActiveRequest();
			if (Time.time >= lastAttack + attackEvery) {
				lastAttack = Time.time;
				SendMessage("Attack", SendMessageOptions.DontRequireReceiver);
				chase.SendMessage("Attacked", SendMessageOptions.DontRequireReceiver);
			}
		} else if (agent != null) {
			agent.RequestPath(chase.transform.position);
		}
	}
}
