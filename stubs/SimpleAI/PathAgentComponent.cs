// Stand-in for SimpleAI: a path request toward a goal, active until it is reached or cancelled.
using UnityEngine;

public class PathAgentComponent : MonoBehaviour {
	public PathManagerComponent PathManager;
	public float goalRadius = 0.5f;
	private Vector3? goal;

	public Vector3? Goal {
		get { return goal; }
	}

	public void RequestPath (Vector3 to) {
		goal = to;
	}

	public bool HasActiveRequest () {
		return goal != null;
	}

	public void CancelActiveRequest () {
		goal = null;
	}

	void Update () {
		if (goal != null && Vector3.Distance(transform.position, goal.Value) <= goalRadius) goal = null;
	}
}
