// Stand-in for SimpleAI: the grid of cells that the enabled colliders under it block.
using System.Collections.Generic;
using UnityEngine;

public class ObstacleGridComponent : MonoBehaviour {
	public float cellSize = 1f;
	public readonly HashSet<Vector2> blocked = new HashSet<Vector2>();

	public void Rasterize () {
		blocked.Clear();
		foreach (Collider c in GetComponentsInChildren<Collider>()) {
			if (!c.enabled) continue;
			Bounds b = c.bounds;
			for (float x = Mathf.FloorToInt(b.min.x / cellSize); x <= Mathf.FloorToInt(b.max.x / cellSize); x++)
				for (float z = Mathf.FloorToInt(b.min.z / cellSize); z <= Mathf.FloorToInt(b.max.z / cellSize); z++)
					blocked.Add(new Vector2(x, z));
		}
	}
}
