/*
 * Spawns enemies on a timer. CheckForSpawn runs every scanFrequency seconds after startDelay,
 * reserves a slot in LevelInfo's on-screen count and schedules Make. Make instantiates a prefab
 * here and applies the level's scale, speed and arrival settings.
 */
using UnityEngine;

public class ZombieCreator : MonoBehaviour {
	public float scanFrequency = 2.0f;
	public float spawnCooloff = 5.0f;   //in seconds, time between spawns
	
	private LevelInfo levelInfo;
	private PathManagerComponent pathManager;
	private float lastSpawn;
	
	public GameObject[] createThis; //Prefabs
	
	public float startDelay;
	
	public bool monsters;
	
	// Use this for initialization
	void Start () {
		
		levelInfo = Object.FindObjectOfType(typeof(LevelInfo)) as LevelInfo;
		pathManager = Object.FindObjectOfType(typeof(PathManagerComponent)) as PathManagerComponent;
		
		InvokeRepeating("CheckForSpawn", startDelay, scanFrequency);

	}
	
	void Make()
	{
		// The integer Range excludes its upper bound, so unless monsters is set the last prefab is
		// never picked; with three prefabs only indices 0 and 1 occur.
		GameObject createdZombie = Instantiate(createThis[Random.Range(0, monsters ? createThis.Length : createThis.Length - 1)], new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.rotation) as GameObject;
		
		if (levelInfo.zombieScale != 1.0f)
		{
			createdZombie.transform.localScale = createdZombie.transform.localScale * levelInfo.zombieScale;
		}
	
		PathAgentComponent p = createdZombie.GetComponentInChildren<PathAgentComponent>();
		p.PathManager = pathManager;
		SteeringAgentComponent sac = createdZombie.GetComponentInChildren<SteeringAgentComponent>();
		sac.ModifySpeed(levelInfo.speedModifier);
		
		Interaction_Chase i = createdZombie.GetComponentInChildren<Interaction_Chase>();
		i.arrival = i.arrival * levelInfo.arrivalModifier;
	}	
	
	void CheckForSpawn()
	{
		
		if ( !levelInfo.levelOver && levelInfo.currentOnScreen < levelInfo.maxOnScreen && Time.time > lastSpawn + spawnCooloff )
		{
			if ( Random.value > 0.5f )
			{
				// The count rises when the spawn is scheduled, 1 to 3 seconds before Make runs, so
				// pending spawns already count against maxOnScreen.
				levelInfo.currentOnScreen++;
				lastSpawn = Time.time;
				Invoke("Make", Random.Range(1, 4));
			}
		}
	}
	
}
