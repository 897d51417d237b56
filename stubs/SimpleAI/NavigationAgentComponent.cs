// Stand-in for SimpleAI: marks an object that navigates; its path and steering agents do the work.
using UnityEngine;

[RequireComponent(typeof(PathAgentComponent))]
[RequireComponent(typeof(SteeringAgentComponent))]
public class NavigationAgentComponent : MonoBehaviour {
}
