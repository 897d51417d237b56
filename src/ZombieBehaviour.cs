/*
 * Drives a zombie through a random walk, fall and crawl state machine: Change rolls the next state
 * from the current one, plays its clip, broadcasts a movement speed and schedules itself again
 * with Invoke. Attack, HitEffectOnTarget and ded cancel the pending Change, force an attack, hit
 * or death state and run Change at once. Death strips the movement, damage and collision
 * components before the object is destroyed.
 */
using UnityEngine;

public class ZombieBehaviour : MonoBehaviour {
	public int zombieState = 0;  //0=idle, 1=sneak, 2=walk, 3=fall, 4=start crawl, 5=crawl, 6=stand up, 7=die
												//8 hit, 9 hit 2, 10 attack, 11 attack 2
	public bool autoStart = true;
	private float rndNr;
	private int newZombieState;
	private	GameObject Zombie;
	
	private LevelInfo levelInfo;
	
	/// <summary>
	/// Holds the name of the last clip passed to Play. IsPlaying compares against it instead of
	/// asking the Animation component, so a repeated state keeps its clip and speed without
	/// restarting the crossfade.
	/// </summary>
	private string anim = "";
	
	private bool IsPlaying(string anim)
	{
		return anim == this.anim;
	}
	private void Play(string anim)
	{
		this.anim = anim;
		gameObject.animation.CrossFade(anim, 0.5f);
	}
	void Start () {
		
		
		zombieState = 2;
		Play("zwalk");
		
		levelInfo = Object.FindObjectOfType(typeof(LevelInfo)) as LevelInfo;
		
				
		if (autoStart)
		{
			Invoke ("Change", 1.0f);
		}
		
	}
		
	void Change () {
		
		if ( zombieState == 0 )
		{	
			// rndNr lies in 0..100 inclusive, and boundaries use < and <=: from idle, 20.0 and
			// 30.0 both pick sneak, while 30.01 picks walk.
			rndNr = Random.value * 100.0f;
			if (rndNr < 20) //20%
			{
				newZombieState = 0;
			}
			if (rndNr >= 20 && rndNr <= 30) //10 %
			{
				newZombieState = 1;
			}
			if ( rndNr > 30 && rndNr <= 100 ) { //70%
				newZombieState = 2;
			}
		}

		if ( zombieState == 1 )
		{	
			rndNr = Random.value * 100.0f;
			if (rndNr < 20) //20%
			{
				newZombieState = 0;
			}
			if (rndNr >= 20 && rndNr <= 80) //60%
			{
				newZombieState = 1;
			}
			if ( rndNr > 80 && rndNr <= 95 ) //15%
			{
				newZombieState = 2;
			}
			if ( rndNr > 95 && rndNr <= 100 ) //5%
			{
				newZombieState = 3;
			}
		}

		if ( zombieState == 2 )
		{
			rndNr = Random.value * 100.0f;
			if (rndNr < 20) // 20%
			{
				newZombieState = 0;
			}
			if (rndNr >= 20 && rndNr <= 50) // 30 %
			{
				newZombieState = 1;
			}
			if ( rndNr > 50 && rndNr <= 95 ) //45%
			{
				newZombieState = 2;
			}
			if ( rndNr > 95 && rndNr <= 100 ) //5 %
			{
				newZombieState = 3;
			}
		}

		// Falling always leads to starting a crawl, and standing up always returns to idle.
		if ( zombieState == 3 )
		{
			newZombieState = 4;
		}
		
		if ( zombieState == 4 )
		{
			rndNr = Random.value * 100.0f;
			if (rndNr >= 0 && rndNr <= 60) //60%
			{
				newZombieState = 5;
			}
			if (rndNr > 60 && rndNr <= 100) //40%
			{
				newZombieState = 6;
			}			
		}

		if ( zombieState == 5 )
		{
			rndNr = Random.value * 100.0f;
			if (rndNr >= 0 && rndNr <= 90) //90%
			{
				newZombieState = 5;
			}
			if (rndNr > 90 && rndNr <= 100) //10%
			{
				newZombieState = 6;
			}			
		}

		if ( zombieState == 6 )
		{
			newZombieState = 0;
		}
		
		// Death, hit and attack states keep their value here so the switch below can play them.
		// The hit and attack cases then rewrite zombieState, so the following Change leads to
		// standing up or to idle.
		if ( zombieState == 7 )
		{
			newZombieState = 7;
		}
		if ( zombieState == 8 )
		{
			newZombieState = 8;
		}
		if ( zombieState == 9 )
		{
			newZombieState = 9;
		}
		if ( zombieState == 10 || zombieState == 11 ) //attack
		{
			newZombieState = zombieState;
		}
		
		zombieState = newZombieState;
		
		switch(zombieState)
		{
		case 0: //idle 1 to 3 sec / random
			if(!IsPlaying("zidle"))
			{
				BroadcastMessage("Speed", 0.0f);
				Play("zidle");
			}
			// The float Range gives any delay from 1 to 3 seconds inclusive, while the integer
			// Range(4, 8) used by other states gives a whole 4, 5, 6 or 7 seconds.
			Invoke ("Change", Random.Range(1f, 3f));
			break;
		case 1: //shamble 4 to 8 sec / random
			if(!IsPlaying("zshamble"))
			{
				BroadcastMessage("Speed", 0.7f);
				Play("zshamble");
			}
			Invoke ("Change", Random.Range(4, 8));
			break;
		case 2: //walk 4 to 8 sec / random
			if(!IsPlaying("zwalk"))
			{
				BroadcastMessage("Speed", 1.0f);
				Play("zwalk");
			}
			Invoke ("Change", Random.Range(4, 8));

			break;
		case 3: //fall down 1 to 4 sec / random
			if(!IsPlaying("zfallToFace"))
			{
				BroadcastMessage("Speed", 0.0f);
				Play("zfallToFace");
			}
			Invoke ("Change", Random.Range(1f, 4f));
			break;
		case 4: //start to crawl 0.5 sec
			if(!IsPlaying("zbeginToCrawl"))
			{
				BroadcastMessage("Speed", 0.1f);
				Play("zbeginToCrawl");
			}
			Invoke ("Change", 0.5f);

			break;
		case 5: //crawl 4 - 8 sec/ random
			if(!IsPlaying("zcrawl"))
			{
				BroadcastMessage("Speed", 0.4f);
				Play("zcrawl");
			}
			Invoke ("Change", Random.Range(4, 8));
			break;
		case 6: //stand up 3 -6 sec /random
			if(!IsPlaying("zstandUp"))
			{
				BroadcastMessage("Speed", 0.0f);
				Play("zstandUp");
			}
			Invoke ("Change", Random.Range(3f, 6f));
			break;
		case 7: //die fall down 
			BroadcastMessage("Speed", 0.0f);
			// Death sets anim directly rather than through Play and slows the chosen fall to a
			// speed of 0.6 to 0.9; no further Change is scheduled.
			string toPlay = Random.value > 0.5 ? "zfallToFace" : "zfallBack";
			if(Zombie == null)
				Zombie = gameObject;
			anim = toPlay;
			gameObject.animation.CrossFade(toPlay, 0.5f);
			gameObject.animation[anim].speed = Random.Range(0.6f, 0.9f);
			destroy();
			break;
		case 8: //die HIT // stand
			BroadcastMessage("Speed", 0.0f);
			Play("zhit1");
			zombieState = 6;
			Invoke ("Change", Random.Range(3f, 6f));

			break;
		case 9: //die HIT // stand
			Play("zhit2");
			BroadcastMessage("Speed", 0.0f);
			Invoke ("Change", Random.Range(3f, 6f));
			zombieState = 6;
			break;
		case 10: //attack // stand
			Play("zattack1");
			BroadcastMessage("Speed", 0.0f);
			zombieState = 0;
			Invoke ("Change", Random.Range(1f, 3f));

			break;
		case 11: //attack // stand
			Play("zattack2");
			BroadcastMessage("Speed", 0.0f);
			zombieState = 0;		
			Invoke ("Change", Random.Range(1f, 3f));			
			break;		
		default:
			break;
		}
		
	}
	
	void destroy () {
		// Cancels any pending path request, then removes this behaviour, the chase, navigation,
		// steering, footprint and damage components, the rigidbody and all child colliders. The
		// object itself is destroyed a whole 8 to 11 seconds later.
		PathAgentComponent pac = GetComponent<PathAgentComponent>();
		if ( pac.HasActiveRequest() ) {
			pac.CancelActiveRequest();
		}
		Destroy( GetComponent<ZombieBehaviour>() );
		Destroy( GetComponent<EnemyDamageReceiver>() );
		Destroy( GetComponent<Interaction_Chase>() );
		Destroy( GetComponent<NavigationAgentComponent>() );
		Destroy( GetComponent<SteeringAgentComponent>() );
		Destroy( GetComponent<FootprintComponent>() );
		Destroy( rigidbody );
		Collider[] colliders = gameObject.GetComponentsInChildren<Collider>();
		foreach( Collider col in colliders )
		{
			Destroy(col);
		}
		Destroy( gameObject, Random.Range(8, 12));
	}
	
	void Attack() {
		CancelInvoke("Change");
		// The integer Range excludes 12, so the forced state is attack 10 or 11.
		zombieState = Random.Range(10, 12);
		Invoke ("Change", 0.0f);
	}

	void HitEffectOnTarget()
	{
		// Otherwise it picks hit state 8 or 9 and cancels whatever Change was pending.
		if ( zombieState != 4 && zombieState != 5) //not while starting to crawl, or crawling
		{
			CancelInvoke("Change");
			zombieState = Random.Range(8, 10);
			Invoke ("Change", 0.0f);
		}
	}
	
	void ded()
	{
		CancelInvoke("Change");
		zombieState = 7;
		// If Start found no LevelInfo, it is looked up through the Manager object before
		// ZombieKilled is broadcast to it.
		if ( levelInfo == null )
		{
			levelInfo = GameObject.Find("Manager").GetComponent<LevelInfo>();
		}
		levelInfo.BroadcastMessage("ZombieKilled");
		Invoke ("Change", 0.0f);
	}
}
