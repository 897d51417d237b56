// Stand-in for the touch gesture library: raises drag and short-tap events from Input.touches.
using System;
using UnityEngine;

public class DragInfo {
	public Vector2 delta;
}

public class Gesture : MonoBehaviour {
	public static event Action<DragInfo> onDraggingE;
	public static event Action<Vector2> onDraggingEndE;
	public static event Action<Vector2> onShortTapE;
	public float shortTapTime = 0.3f;
	private float began;
	private bool dragged;

	void Update () {
		foreach (Touch t in Input.touches) {
			if (t.fingerId != 0) continue;
			if (t.phase == TouchPhase.Began) {
				began = Time.realtimeSinceStartup;
				dragged = false;
			} else if (t.phase == TouchPhase.Moved) {
				dragged = true;
				if (onDraggingE != null) onDraggingE(new DragInfo { delta = t.deltaPosition });
			} else if (t.phase == TouchPhase.Ended) {
				if (dragged) {
					if (onDraggingEndE != null) onDraggingEndE(t.position);
				} else if (Time.realtimeSinceStartup - began <= shortTapTime && onShortTapE != null) {
					onShortTapE(t.position);
				}
			}
		}
	}
}
