using UnityEngine;

public class ZombieChasingScript : MonoBehaviour {

	private LevelInfo levelInfo;
	private GameObject toChase;
	private Interaction_Chase chaser;

	// Use this for initialization
	void Start () 
	{
		levelInfo = Object.FindObjectOfType(typeof(LevelInfo)) as LevelInfo;
		chaser    = transform.GetComponentInChildren<Interaction_Chase>();

		// Start looking for something to chase right away
		InvokeRepeating( "FindSomethingToChase", 0.0f, UnityEngine.Random.Range(3,10) );
	}

	// Gets a new thing for this zombie to chase after every X seconds
	private void FindSomethingToChase()
	{
		if ( levelInfo != null )
		{
			toChase = levelInfo.GetChase(transform);
		}

		if ( toChase != null && chaser != null )
		{
			chaser.BroadcastMessage("UpdateChaseObject", toChase);
		}
	}
}
