/*
 * Turns a menu object about its vertical axis while the user drags, and loads the level of a
 * tapped MenuButton. Each drag event sets a target a few degrees off the current yaw, Update eases
 * toward it, and the end of the drag clears it.
 */
using UnityEngine;

public class MenuHelper : MonoBehaviour {
	/// <summary>
	/// -1 means no drag is in progress.
	/// </summary>
	float target = -1;
	float damping = 300;
	float angle = 3;
	
	void Start () {
		// Time scale persists across scene loads, so it is reset to normal here.
		Time.timeScale = 1;
	}
	
	void Update () {
		if(target == -1) return;
		
		float step = Mathf.Lerp(transform.localEulerAngles.y, target, damping * Time.deltaTime);
		transform.Rotate(Vector3.up * (step - transform.localEulerAngles.y));
	}
	
	void OnEnable () {
		Gesture.onDraggingE += onDragging;
		Gesture.onDraggingEndE += onDraggingEnd;
		Gesture.onShortTapE += onShortTap;

	}
	void OnDisable () {
		Gesture.onDraggingE -= onDragging;
		Gesture.onDraggingEndE -= onDraggingEnd;
		Gesture.onShortTapE -= onShortTap;
	}
	void onShortTap(Vector2 v) {
		Ray ray = Camera.main.ScreenPointToRay(new Vector3(v.x, v.y));
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit)) {
			
			if("MenuButton" == hit.collider.gameObject.tag) {
				MenuLevel level = hit.collider.GetComponent<MenuLevel>();
				Application.LoadLevel(level.level);
			}
		}
	}
	
	void onDraggingEnd(Vector2 v) {
		target = -1;
	}
	
	void onDragging(DragInfo di) {
		if(di.delta.x > 0) {
			target = transform.localEulerAngles.y - angle;
		}
		else {
			target = transform.localEulerAngles.y + angle;
		}
	}
}
