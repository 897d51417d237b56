/*
 * Controls a sniper enemy: Update walks it toward its assigned position until a child calls
 * InPosition. After that, Change cycles through idle, attack preparation and attack, firing a
 * projectile at the chase target on each attack. Every transition cancels the pending Change
 * before scheduling the next, so only one is queued at a time. A hit goes straight to ded, which
 * sets brake to halt Change and hands off to destroy.
 */
using UnityEngine;

public class ZombieSniperBehaviour : MonoBehaviour {
	
	public enum State { MOVING, INPOSITION, IDLE, PREPATTACK, ATTACK, HIT, AFTERHIT, DEAD };
	
	// Where to stand in the world
	private Transform sniperPosition;
	// Who to shoot at
	private LevelInfo levelInfo;
	public Transform toShoot;

	// State machine
	public State currentState;

	public float aimSpread;

	public GameObject[] projectiles;

	public float walkSpeed = 5.0f;
	public float bulletSpeed = 30.0f;

	private bool inPosition = false;
	private bool brake = false;

	// Where to stand
	public Transform SniperPosition
	{
		set 
		{
			sniperPosition = value;
		}
	}

	// Use this for initialization
	void Start () 
	{
		currentState = State.MOVING;

		levelInfo = Object.FindObjectOfType(typeof(LevelInfo)) as LevelInfo;
		toShoot = levelInfo.GetChase(transform).transform;

		animation.CrossFade("zshamble", 0.5f);
		// Change repeats every 0.5 seconds but does nothing while MOVING; the CancelInvoke in
		// InPosition also removes this repeating call.
		InvokeRepeating("Change", 0.0f, 0.5f);
		InvokeRepeating("EnsureInPosition", 0, 30.0f);

	}

	// NOW WITH SAFETIES!
	private void EnsureInPosition()
	{
		// When the sniper is out of MOVING without the in-position flag, walking resumes and
		// Change is queued once. MOVING does not reschedule it, so the cycle waits for InPosition.
		if ( currentState != State.MOVING && sniperPosition != null && !inPosition )
		{
			CancelInvoke("Change");

			inPosition = false;
			currentState = State.MOVING;
			animation.CrossFade("zshamble", 0.5f);
			Invoke("Change", 1.0f);
		}
	}

	// Called from a child that detected the sniper is in position
	private void InPosition()
	{
		inPosition = true;

		currentState = State.INPOSITION;
		CancelInvoke("Change");
		Invoke("Change", 0.2f);
	}
	
	// The sniper always looks at the player.
	private void Look()
	{
		transform.LookAt( new Vector3( toShoot.position.x, transform.position.y, toShoot.position.z ) );
	}
	
	void Update () 
	{
		// Walk towards the sniper position until in position.
		if ( currentState == State.MOVING && sniperPosition != null && !inPosition )
		{
			transform.LookAt( new Vector3( sniperPosition.position.x, transform.position.y, sniperPosition.position.z ) );
			Vector3 direction = sniperPosition.transform.position - transform.position;
			// The step scales with the remaining offset, so the walk slows near the spot: 10 units
			// away, with walkSpeed 5 and a 0.02 s frame, the step is 1 unit. Only InPosition ends
			// the walk.
			transform.Translate(direction * walkSpeed * Time.deltaTime, Space.World);
		}
	}

	// Sets a new state
	private void Change()
	{
		if ( brake == true )
		{
			return;
		}

		switch( currentState ) 
		{
			case State.MOVING:

			break;
			case State.INPOSITION:
				currentState = State.IDLE;
				InvokeRepeating("Look", 1, 3.0f);
				animation.CrossFade("zidle", 0.5f);

				CancelInvoke("Change");
				Invoke("Change", Random.Range(2,4));
			break;
			case State.IDLE:
				currentState = State.PREPATTACK;
				animation.CrossFade(Random.Range(0,2) == 0 ? "zattack1" : "zattack2", 0.5f);

				CancelInvoke("Change");
				// The integer Range excludes its maximum, so preparation lasts a whole 5 to 9
				// seconds, the attack 3 to 9, and Range(3,4) always returns to idle after 3
				// seconds.
				Invoke("Change", Random.Range(5, 10));
			break;
			case State.PREPATTACK:
				currentState = State.ATTACK;
				animation.CrossFade(Random.Range(0,2) == 0 ? "zattack1" : "zattack2", 0.5f);

				CancelInvoke("Change");
				Invoke("Change", Random.Range(3,10));
				Shoot();
			break;
			case State.ATTACK:
				currentState = State.IDLE;
				animation.CrossFade("zidle", 0.5f);

				CancelInvoke("Change");
				Invoke("Change", Random.Range(3,4));
			break;
			case State.HIT:
				currentState = State.AFTERHIT;
				animation.CrossFade(Random.Range(0,2) == 0 ? "zfallToFace" : "zfallBack", 0.5f);

				CancelInvoke("Change");
				Invoke("Change", Random.Range(5,7));
			break;
			case State.AFTERHIT:
				// After a hit, a coin flip decides between readying another attack and idling
				// first, with the next Change one second later.
				currentState = Random.Range(0,2) == 0 ? State.PREPATTACK : State.IDLE;
				animation.CrossFade("zidle", 0.5f);

				CancelInvoke("Change");
				Invoke("Change", 1);
			break;
			case State.DEAD:
			break;
		}

	}

	// Shoot and adjust the bullets so they actually hit the target :)
	private void Shoot()
	{
		int projectileIndex = Random.Range(0, projectiles.Length);

		GameObject projectile = Instantiate(projectiles[projectileIndex], transform.position, transform.rotation) as GameObject;

		// Offsets the aim point up or down and along world x by up to aimSpread each; for example,
		// an aimSpread of 1 puts it within 1 unit of the target on both axes.
		Vector3 up = Random.value > 0.5 ? Vector3.up * Random.Range(0.0f, aimSpread) : Vector3.down * Random.Range(0.0f, aimSpread);
		Vector3 left = Random.value > 0.5 ? Vector3.left * Random.Range(0.0f, aimSpread) : Vector3.right * Random.Range(0.0f, aimSpread);

		projectile.transform.LookAt( toShoot.position + left + up );

		Collider[] hitColliders = Physics.OverlapSphere(transform.position, 4);
	
		foreach(Collider c in hitColliders)
		{
			// Every collider within 4 units of the sniper, its own included, ignores the new
			// projectile, which then flies at bulletSpeed along its facing.
			if ( projectile.collider != c )
			{
				Physics.IgnoreCollision(projectile.collider, c);
			}
		}

		Vector3 v = projectile.transform.TransformDirection( Vector3.forward ) * bulletSpeed;
		projectile.rigidbody.velocity = v; 
	}
	
	// Pretty straight forward, destroy the actual sniper and broadcast that it has
	// been killed to interested parties.
	private void destroy () {
		Destroy( GetComponent<EnemyDamageReceiver>() );
		Destroy( rigidbody );
		levelInfo.BroadcastMessage("ZombieKilled");
		Destroy( gameObject, Random.Range(8, 12));
	}
	
	private void HitEffectOnTarget()
	{
		Debug.Log("HitEffectOnTarget on sniper");
		ded();
	}
	
	// Starts death animation on the sniper.
	void ded()
	{
		// Halt all thinking
		brake = true;
		CancelInvoke("EnsureInPosition");
		currentState = State.DEAD;

		// The fall clip plays at 0.3 speed. destroy then notifies LevelInfo and removes the object
		// after a whole 8 to 11 seconds.
		string anim =  (Random.value > 0.5) ? "zfallToFace" : "zfallBack";

		animation.CrossFade(anim, 0.5f);
		animation[anim].speed = 0.3f;

		destroy();
	}

}
