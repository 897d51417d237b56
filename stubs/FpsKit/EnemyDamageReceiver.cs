// Stand-in for the FPS kit: hit points of a zombie, civvie or sniper.
using UnityEngine;

public class EnemyDamageReceiver : MonoBehaviour {
	public float hitPoints = 100f;
	private bool dead;

	void ApplyDamage (HeadshotInfo hi) {
		if (dead) return;
		if (hi.wasHit && hi.hit.collider is SphereCollider) {
			GameObject.Find("Manager").SendMessage("Headshot", hi);
		}
		hitPoints -= hi.damage;
		if (hitPoints <= 0) {
			dead = true;
			SendMessage("ded");
		} else {
			SendMessage("HitEffectOnTarget");
		}
	}
}
