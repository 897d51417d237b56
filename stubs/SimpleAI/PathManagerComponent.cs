// Stand-in for SimpleAI: the scene's path grid, handed to each path agent. Agents steer straight toward
// their goals across it.
using UnityEngine;

public class PathManagerComponent : MonoBehaviour {
}
