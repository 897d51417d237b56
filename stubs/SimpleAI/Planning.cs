// Stand-in for SimpleAI's planning: nodes and the condition that the current node has reached the goal.
using UnityEngine;

namespace SimpleAI.Planning {
	public class Node {
		public Vector3 position;
	}

	public class ReachedGoalNode_SuccessCondition {
		public Node goal;
		public float radius = 0.5f;

		public virtual bool Evaluate (Node currentNode) {
			return currentNode != null && goal != null && Vector3.Distance(currentNode.position, goal.position) <= radius;
		}
	}
}
