// Stand-in for the FPS kit: the look. A drag turns the target (the player) by the sensitivity; Freeze
// and UnFreeze, sent to the player, stop and free it.
using UnityEngine;

public class TouchLook : MonoBehaviour {
	public static float sensitivity = 1f;
	public static bool frozen;
	public Transform target;

	void SetSensitivity (float value) {
		sensitivity = value;
	}

	void Freeze () {
		frozen = true;
	}

	void UnFreeze () {
		frozen = false;
	}

	void Update () {
		if (frozen || target == null) return;
		foreach (Touch t in Input.touches) {
			if (t.phase == TouchPhase.Moved) target.Rotate(-t.deltaPosition.y * sensitivity * 0.1f, t.deltaPosition.x * sensitivity * 0.1f, 0);
		}
	}
}
