/*
 * DoSloMo sets Time.timeScale to slowdownRate and restores 1 after normalTime. Invoke counts
 * scaled time, so 0.2 s at a rate of 0.2 lasts about 1 real second.
 */
using UnityEngine;

public class SloMo : MonoBehaviour
{
	
	
	public float slowdownRate = 0.2f;
	public float normalTime = 0.2f;
	
	void cancel() {
		Time.timeScale = 1.0f;
	} 
	
	void DoSloMo()
	{
		Time.timeScale = slowdownRate;
		Invoke("cancel", normalTime);
	}
}
