/*
 * Marks a hit as processed and passes it up as "Hit" only when the collider's exact type is
 * SphereCollider.
 */
using UnityEngine;

public class HitTarget : MonoBehaviour {
	
	void ApplyDamage (HeadshotInfo hi) {
		RaycastHit hit = hi.hit;
		
		hi.processedHit = true;
		if (typeof(SphereCollider) == hit.collider.GetType()) {
			SendMessageUpwards("Hit", hi);
		}
	}
		
}
