// Stand-in for the FPS kit: where a decal goes.
using UnityEngine;

public class DecalInfo {
	public Vector3 hitPoint;
	public Quaternion hitRotation;
	public Transform trans;
	public Vector3 normal;
	public int effectIndex;
	public bool quickRemove;
}
