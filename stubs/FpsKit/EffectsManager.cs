// Stand-in for the FPS kit: puts a placeholder decal at a hit and removes it soon after.
using UnityEngine;

public class EffectsManager : MonoBehaviour {
	public float removeAfter = 10f;
	public float quickRemoveAfter = 2f;

	void ApplyDecal (DecalInfo info) {
		GameObject decal = new GameObject("decal" + info.effectIndex);
		decal.transform.position = info.hitPoint;
		decal.transform.rotation = info.hitRotation;
		if (info.trans != null) decal.transform.parent = info.trans;
		Destroy(decal, info.quickRemove ? quickRemoveAfter : removeAfter);
	}
}
