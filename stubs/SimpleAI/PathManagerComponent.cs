// Stand-in for SimpleAI: the scene's path grid. Agents steer straight toward their goals across it.
using UnityEngine;

public class PathManagerComponent : MonoBehaviour {
	public ObstacleGridComponent grid;
}
