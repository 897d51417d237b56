// Stand-in for the FPS kit: a gun. Fires on the fire button while the player is active: a ray from the
// main camera's centre, a HeadshotInfo for each hit.
using System.Linq;
using UnityEngine;

public class GunScript : MonoBehaviour {
	public static int bullets;
	public static bool bulletCam;
	public string gunname;
	public float damage = 50f;
	public float force = 10f;
	public float range = 1000f;
	public AudioClip fireSound;

	void Fire () {
		if (!PlayerWeapons.playerActive) return;
		bullets++;
		if (fireSound != null) audio.PlayOneShot(fireSound);
		Ray ray = PlayerWeapons.mainCam.camera.ScreenPointToRay(new Vector3(Screen.width / 2f, Screen.height / 2f));
		HeadshotInfo[] his = Physics.RaycastAll(ray, range).Select(h => new HeadshotInfo {
			hit = h, damage = damage, force = force, direction = ray.direction, wasHit = true
		}).ToArray();
		bool kill = false;
		foreach (HeadshotInfo hi in his) {
			EnemyDamageReceiver receiver = Receiver(hi.hit.transform);
			hi.critical = hi.hit.collider is SphereCollider && receiver != null && receiver.hitPoints <= damage;
			kill |= hi.critical;
		}
		GameObject manager = GameObject.Find("Manager");
		if (kill && bulletCam) {
			manager.SendMessage("SlowHeadshot", his);
			return;
		}
		foreach (HeadshotInfo hi in his) {
			hi.hit.collider.SendMessageUpwards("ApplyDamage", hi, SendMessageOptions.DontRequireReceiver);
		}
		if (kill) manager.SendMessage("DoSloMo", SendMessageOptions.DontRequireReceiver);
	}

	static EnemyDamageReceiver Receiver (Transform t) {
		for (; t != null; t = t.parent) {
			EnemyDamageReceiver r = t.GetComponent<EnemyDamageReceiver>();
			if (r != null) return r;
		}
		return null;
	}
}
