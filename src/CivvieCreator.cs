/*
 * Spawns civilians at this object's position. CheckForSpawn repeats every scanFrequency seconds;
 * while the level runs, the on-screen count is below its cap and the cooldown has passed, it
 * counts a new civilian and schedules Make. Make picks a prefab, avoiding the last name used. It
 * then sets up the run-away behaviour, scale, path manager, speed and exit node from LevelInfo
 * before registering the civilian.
 */
using UnityEngine;

public class CivvieCreator : MonoBehaviour {

	public GameObject[] civvies;
	
	private LevelInfo levelInfo;
	private PathManagerComponent pathManager;
	private float lastSpawn;
	public float scanFrequency = 2.0f;
	public float spawnCooloff = 3.0f;
	private void Start () {
		levelInfo = FindObjectOfType(typeof(LevelInfo)) as LevelInfo;
		pathManager = FindObjectOfType(typeof(PathManagerComponent)) as PathManagerComponent;
		// The integer Random.Range excludes its upper bound, so the first check comes after 1 to 4
		// seconds.
		InvokeRepeating("CheckForSpawn",Random.Range(1,5),scanFrequency);
	}
	
	private void Make() {
		if(civvies.Length == 0) {
			return;
		}
		GameObject civvie = null;
		// Loops until a pick differs from LevelInfo.lastCivvieName; with a single prefab the first
		// pick is accepted.
		while(civvie == null) {
			civvie = civvies[Random.Range(0,civvies.Length)];
			// avoid getting the same civvie repeatedly for good randomness
			if(civvies.Length > 1 && LevelInfo.lastCivvieName != null && civvie.name == LevelInfo.lastCivvieName) {
				civvie = null;
			}
			else {
				LevelInfo.lastCivvieName = civvie.name;
			}
		}
		GameObject thing = Instantiate(civvie,new Vector3(transform.position.x,transform.position.y,transform.position.z),transform.rotation) as GameObject;
		//Check for injured option
		CivvieRunAwayBehaviour cb = thing.GetComponentInChildren<CivvieRunAwayBehaviour>();
		if(!levelInfo.injuredCivvies) {
			cb.injuredWalk = false;
		}
		if(levelInfo.civviesPatrol) {
			cb.exitOnDest = false;
		}
		cb.BeginAnim();
		
		//Check for small civvies (for certain levels1
		if(levelInfo.civvieScale != 1) {
			thing.transform.localScale *= levelInfo.civvieScale;	
		}
		
		//Set up Path manager
		PathAgentComponent pAgent = thing.GetComponentInChildren<PathAgentComponent>();
		pAgent.PathManager = pathManager;
		// Set up steering agent
		SteeringAgentComponent sa = thing.GetComponentInChildren<SteeringAgentComponent>();
		sa.ModifySpeed(levelInfo.civvieSpeedModifier);
				
		//Destination nodes for civvies
		GameObject node = levelInfo.GetExit(thing.transform.position);
		Interaction_Exit interaction = thing.GetComponentInChildren<Interaction_Exit>();
		interaction.setExit(node);
		levelInfo.CivvieAdd(thing);
	}
	private void CheckForSpawn() {
		if(!levelInfo.levelOver && levelInfo.currentCivviesOnScreen < levelInfo.maxCivviesOnScreen && Time.time > lastSpawn + spawnCooloff) {
			lastSpawn = Time.time;
			// Counted here, before Make runs, so later checks already see the slot as taken.
			levelInfo.currentCivviesOnScreen++;
			Invoke("Make",Random.Range(1,1));
		}
	}
}
