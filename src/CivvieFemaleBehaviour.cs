/*
 * Drives a civilian through messages. It starts navigating four seconds after Start, idles 5 to 20
 * seconds at each patrol node, staggers 3 to 6 seconds when hit, and on ded stops, reports Dead to
 * LevelInfo and strips its collider, navigation, steering and rigidbody. startrun, CivvieMoveAnim
 * and PatrolNodeReached do nothing once LevelInfo.dead is set.
 */
using UnityEngine;

public class CivvieFemaleBehaviour : MonoBehaviour {
	
	private GameObject civvie;
	LevelInfo levelInfo;
	
	void startrun() {
		if(levelInfo.dead) {
			return;
		}
		BroadcastMessage("NavGo");
	}
	
	private void Start () {
		civvie = gameObject;
		levelInfo = FindObjectOfType(typeof(LevelInfo)) as LevelInfo;
		Invoke("startrun",4);
		SteeringAgentComponent sa = GetComponent<SteeringAgentComponent>();
		sa.ModifySpeed(levelInfo.speedModifier);
	}
	
	void CivvieMoveAnim() {
		if(levelInfo.dead) {
			return;
		}
		BroadcastMessage("Speed",1.0f);
		civvie.animation.CrossFade("goofyrun", 0.5f);
	}
	
	void PatrolNodeReached() {
		if(levelInfo.dead) {
			return;
		}
		// walk to the next ehircis node
		// eventually civvie WILL go to his exit node
		civvie.animation.CrossFade("idle",0.5f);
		Invoke ("startrun",Random.Range(5.0f,20.0f));
	}
	
	void HitEffectOnTarget() {
		BroadcastMessage("Speed",0.0f);
		if(!animation.IsPlaying("hitfallback")) {
			animation.CrossFade("hitfallback",0.5f);
		}
		Invoke("startrun",Random.Range(3.0f,6.0f));
	}
	
	void ded() {
		Debug.Log("civvie ded!!");
		BroadcastMessage("Speed",0.0f);
		levelInfo.BroadcastMessage("Dead", transform);
		Destroy(GetComponent<Collider>());
		Destroy(GetComponent<Interaction_Random>());
		Destroy(GetComponent<NavigationAgentComponent>());
		Destroy(GetComponent<SteeringAgentComponent>());
		
		Destroy(rigidbody);
		if(!civvie.animation.IsPlaying("hitfallback")) {
			civvie.animation.CrossFade("hitfallback",0.5f);
		}
	}
	
	/// <summary>
	/// Reports a 20-damage attack up the hierarchy with wasHit false; RequireReceiver makes Unity
	/// log an error if nothing handles ApplyDamage.
	/// </summary>
	void Attacked() {
		HeadshotInfo hi = new HeadshotInfo();
		hi.wasHit = false;
		hi.damage = 20;
		SendMessageUpwards("ApplyDamage",hi,SendMessageOptions.RequireReceiver);
	}
}
