using UnityEngine;

public class RemoveRenderers : MonoBehaviour
{
	
	public GameObject[] rendererParents;
	
	// Use this for initialization
	void Start ()
	{
		foreach(GameObject go in rendererParents) {
			Renderer[] rends = go.GetComponentsInChildren<Renderer>();
			foreach (Renderer r in rends) {
				r.enabled = false;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
