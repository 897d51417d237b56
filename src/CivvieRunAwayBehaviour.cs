/*
 * Runs a spawned civilian's flee behaviour as a three-state machine whose Change method acts on
 * the current state. BeginAnim sets speed and enters RUNNING, which picks a flee animation and a
 * matching speed. Reaching the destination enters FLED once: the civilian either reports
 * CivvieGoal and is removed, or idles and then heads for another exit. ded enters DEAD, which
 * plays a death animation and reports CivvieDown.
 */
using UnityEngine;

public class CivvieRunAwayBehaviour : MonoBehaviour {
	
	public AnimationClip[] fleeAnimations;
	public AnimationClip[] dieAnimations;
	
	LevelInfo levelInfo;
	bool exited;
	
	public bool injuredWalk = true;
	public bool exitOnDest = true;
	
	enum State {
		RUNNING,
		DEAD,
		FLED
	}
	
	State state;
	
	/// <summary>
	/// Must run before the other handlers, since it is what sets levelInfo; CivvieCreator calls it
	/// right after spawning.
	/// </summary>
	public void BeginAnim() {
		levelInfo = FindObjectOfType(typeof(LevelInfo)) as LevelInfo;
		SteeringAgentComponent sa = GetComponentInChildren<SteeringAgentComponent>();
		sa.ModifySpeed(levelInfo.speedModifier);
		state = State.RUNNING;
		Invoke("Change",0.5f);
	}
	
	void HitEffectOnTarget() {
	}
	
	void PatrolNodeReached() {
		// The exited flag keeps repeated arrivals from re-entering FLED until PatrolAnother clears
		// it.
		if(!exited) {
			state = State.FLED;
			Invoke("Change",0.0f);
			exited = true;
		}
	}
	
	void Attacked() {
		HeadshotInfo hi = new HeadshotInfo();
		hi.wasHit = false;
		hi.damage = 20;
		SendMessageUpwards("ApplyDamage",hi,SendMessageOptions.RequireReceiver);
	}
	
	void ded() {
		state = State.DEAD;
		Invoke("Change",0.0f);
	}
	
	void Change() {
		switch(state) {
		case State.RUNNING:

			// Keep getting a flee animation until it matches the uhm, settings of the state
			string anim = null;
			// Redraws until the name lacks "injured" whenever injuredWalk is off.
			while(anim == null) {
				anim = fleeAnimations[Random.Range(0,fleeAnimations.Length)].name;
				if(!injuredWalk && anim.ToLower().Contains("injured")) {
					anim = null;
				}
			}
			animation.CrossFade(anim,0.5f);
			// Injured clips get speed 0.25 to 0.32 and names containing Walk get 0.42 to 0.52;
			// other clips leave speed unchanged.
			if(anim.ToLower().Contains("injured")) {
				BroadcastMessage("Speed",Random.Range(0.25f,0.32f));
			}
			else if(anim.Contains("Walk")) {
				BroadcastMessage("Speed",Random.Range(0.42f,0.52f));
			}
			
			break;
		case State.DEAD:
			BroadcastMessage("Speed",0.0f);
			animation.CrossFade(dieAnimations[Random.Range(0,dieAnimations.Length)].name,0.5f);
			levelInfo.BroadcastMessage("CivvieDown",transform);
			break;
		case State.FLED:
			if(exitOnDest) {
				levelInfo.BroadcastMessage("CivvieGoal",gameObject);
				destroy();
			}
			else {
				// Have a short break, then patrol another area
				animation.CrossFade("idle",0.5f);
				Invoke("PatrolAnother",Random.Range(3.0f,10.0f));
			}
			break;
		}
	}
	
	void PatrolAnother () {
		Interaction_Exit intEx = GetComponentInChildren<Interaction_Exit>();
		// Keeps asking LevelInfo for an exit until it differs from the current one, then restarts
		// RUNNING.
		while(true) {
			GameObject ex = levelInfo.GetExit(transform.position);
			if(intEx.exit != ex) {
				intEx.setExit(ex);
				state = State.RUNNING;
				exited = false;
				Invoke("Change",0);
				break;
			}
		}
	}
	
	void destroy() {
		
		PathAgentComponent agent = GetComponent<PathAgentComponent>();
		if(agent.HasActiveRequest()) {
			agent.CancelActiveRequest();
		}
		
		Destroy(GetComponent<EnemyDamageReceiver>());
		Destroy(GetComponent<Interaction_Exit>());
		// Removed after one second, with damage and exit handling already gone.
		Destroy(gameObject,1.0f);

	}
}
