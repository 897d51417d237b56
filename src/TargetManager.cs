using UnityEngine;

public class TargetManager : MonoBehaviour
{
	
	/* Setup for the range */
	public GameObject[] slots;
	public int rangeNumTargets = 20, rangeMaxTargets = 3;
	public int rangeTargetsCompleted = 0, rangeCurrentTargets = 0;
	
	LevelInfo levelInfo;

	void Start() {
		levelInfo = FindObjectOfType(typeof(LevelInfo)) as LevelInfo;

		levelInfo.toKill = rangeNumTargets;
		
		/* Invoke later */
		Invoke("SpawnCheck", 1f);
	}

	/* Runs every 1-2 secs to check if we should spawn more targets */
	void SpawnCheck()
	{

		/* There is a slot open */ 	
		if(rangeCurrentTargets < rangeMaxTargets)
		{
			/* Show a random target */
			GameObject target = slots[Random.Range(0, slots.Length)];
            target.BroadcastMessage("Create");
		}
		
		/* Invoke once again */
		Invoke("SpawnCheck", Random.Range(1,3));		
	}
	
	/* Called by the target child object */
	void Created()
	{
		rangeCurrentTargets++;
	}
	
	/* Called by the target on headshot */
	void Hit(HeadshotInfo hi)
	{
		levelInfo.BroadcastMessage("TargetKilled");
		levelInfo.BroadcastMessage("Headshot", hi);
	}
	
	/* Target is reset */
	void TargetFinished()
	{
		rangeCurrentTargets--;
		rangeTargetsCompleted++;
	}
}
