// Stand-in for SimpleAI: the cells an object stands on, read from its collider.
using UnityEngine;

public class FootprintComponent : MonoBehaviour {
	public Bounds Footprint {
		get { return collider != null ? collider.bounds : new Bounds(transform.position, Vector3.zero); }
	}
}
