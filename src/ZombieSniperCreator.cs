using UnityEngine;

public class ZombieSniperCreator : MonoBehaviour {

	private LevelInfo levelInfo;

	// Who to shoot at
	private GameObject toShoot;

	// Where to stand
	public Transform sniperPosition;

	// Prefab(s)
	public GameObject[] createThis;

	// Frequency for spawn detection
	public float scanFrequency = 10.0f;
	public float startDelay = 1.0f;
	public float zombieScale = 1.0f;
	public float spawnCooloff = 5.0f;   //in seconds, time between spawns

	// Used to determine when to allow another spawn
	private float lastSpawn;

	// Use this for initialization
	void Start () {

		levelInfo = Object.FindObjectOfType(typeof(LevelInfo)) as LevelInfo;

		InvokeRepeating("CheckForSpawn", Random.Range(3f, 12f), scanFrequency);
	}

	// Create a new sniper
	void Make () 
	{
		GameObject createdZombie = Instantiate(createThis[Random.Range( 0, createThis.Length )], new Vector3(transform.position.x, transform.position.y, transform.position.z), transform.rotation) as GameObject;

		if (levelInfo.zombieScale != 1.0f)
		{
			createdZombie.transform.localScale = createdZombie.transform.localScale * levelInfo.zombieScale;
		}

		ZombieSniperBehaviour b = createdZombie.GetComponent<ZombieSniperBehaviour>();

		b.SniperPosition = sniperPosition;
	}

	// If spawn criterias are met, spawn a new zombie
	void CheckForSpawn () 
	{		
		if ( !levelInfo.levelOver && levelInfo.currentOnScreen < levelInfo.maxOnScreen && Time.time > lastSpawn + spawnCooloff )
		{
			if ( UnityEngine.Random.value > 0.5f )
			{
				levelInfo.currentOnScreen++;
				lastSpawn = Time.time;
				Invoke("Make", UnityEngine.Random.Range(1, 4));
			}
		}
		
	}
}
