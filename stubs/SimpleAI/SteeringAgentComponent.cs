// Stand-in for SimpleAI: moves its object toward the agent's goal at its speed, times ModifySpeed's
// factor, times the share that Speed sets.
using UnityEngine;

public class SteeringAgentComponent : MonoBehaviour {
	public float speed = 2f;
	private float factor = 1f;
	private float share = 1f;

	public void ModifySpeed (float f) {
		factor *= f;
	}

	void Speed (float value) {
		share = value;
	}

	public float CurrentSpeed {
		get { return speed * factor * share; }
	}

	void Update () {
		PathAgentComponent agent = GetComponent<PathAgentComponent>();
		if (agent == null || !agent.HasActiveRequest()) return;
		Vector3 goal = agent.Goal.Value;
		Vector3 flat = new Vector3(goal.x, transform.position.y, goal.z);
		transform.position = Vector3.MoveTowards(transform.position, flat, CurrentSpeed * Time.deltaTime);
		transform.LookAt(flat);
	}
}
