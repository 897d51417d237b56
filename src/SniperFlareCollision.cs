/*
 * Keeps facing target. On its first collision it sends ApplyDamage with {damage, true} to the hit
 * collider's ancestors and destroys itself; isActive blocks repeats before the destruction takes
 * effect.
 */
using UnityEngine;

public class SniperFlareCollision : MonoBehaviour
{
	public Transform target;
	public int damage;
	private bool isActive = true;
		
	public void Update()
	{
		transform.LookAt(target);
	}	
		
	public void OnCollisionEnter(Collision c)
	{
		if(isActive){
			c.collider.SendMessageUpwards("ApplyDamage", new object[] { damage, true }, SendMessageOptions.DontRequireReceiver);		
			Destroy(this.gameObject);	
			isActive = false;
		}		
	}
}
