using UnityEngine;

// Attach this script as a parent of the GUIText you want to display the framerate with
public class FPScounter : MonoBehaviour {

	public float updateInterval = 0.5f;
	 
	private float accum = 0;
	private int frames = 0;
	private float timeleft;
	 
	public void Start()
	{
		if( !GetComponent<GUIText>() )
		{
			print ("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		timeleft = updateInterval;  
	}
	public void Update()
	{
		timeleft -= Time.deltaTime;
		// Averages per-frame rates scaled by timeScale: frames of 0.01 s and 0.03 s give (100 +
		// 33.3) / 2 = 66.67.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
	 
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0f )
		{
			GetComponent<GUIText>().text = "" + (accum/frames).ToString("f2");
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
