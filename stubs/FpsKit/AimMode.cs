// Stand-in for the FPS kit: aiming narrows the main camera's view unless the view is freed.
using UnityEngine;

public class AimMode : MonoBehaviour {
	public static bool freeFOV;
	public float aimFOV = 20f;
	private float normalFOV = -1f;
	private bool aiming;

	void ToggleAim () {
		if (aiming) StopAiming();
		else if (PlayerWeapons.canAim) {
			aiming = true;
			Camera cam = PlayerWeapons.mainCam.camera;
			normalFOV = cam.fieldOfView;
			if (!freeFOV) cam.fieldOfView = aimFOV;
		}
	}

	void StopAiming () {
		if (!aiming) return;
		aiming = false;
		if (!freeFOV) PlayerWeapons.mainCam.camera.fieldOfView = normalFOV;
	}

	void UnToggleAim () {
		StopAiming();
	}
}
