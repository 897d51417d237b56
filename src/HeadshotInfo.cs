/*
 * Data for one gun hit, sent from GunScript to the hit object; time is stamped when it is created.
 */
using UnityEngine;

public class HeadshotInfo {
	public RaycastHit hit;
	public bool processedHit;
	public bool critical;
	public float force;
	public Vector3 direction;
	public bool wasHit = true;
	public float damage;
	public float time = Time.time;
	public float headshotMultiplier = 1f;
}
