using UnityEngine;

[RequireComponent (typeof(GUIText))]
public class HUDFPS : MonoBehaviour {
	public float updateInterval = 0.5f;
	
	private float accum = 0f;//FPS accumulated over the interval
	private int frames = 0; //Frames drawn over the interval
	private float timeleft; //Left time for current interval
	private bool fps;
	
	void Start()
	{
		if( !GetComponent<GUIText>() )
		{
			print ("UtilityFramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;
		SetFPS (LevelInfo.fps);
	}
	
	void SetFPS (bool fps) {
		this.fps = fps;
		if( GetComponent<GUIText>() ) {
			guiText.enabled = fps;
		}
	}
	
	void Update()
	{
		if (!fps) { return; }
		timeleft -= Time.deltaTime;
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			float lfps = accum/frames;
			string format = System.String.Format("{0:F2} FPS",lfps);
			guiText.text = format;
			
			if (lfps < 10)
				guiText.material.color = Color.red;
			else
			 if (lfps < 30)
				guiText.material.color = Color.yellow;
			 else
				guiText.material.color = Color.green;
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
}
