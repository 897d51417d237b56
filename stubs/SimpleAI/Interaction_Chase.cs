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
		if (Vector3.Distance(transform.position, chase.transform.position) <= arrival) {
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
