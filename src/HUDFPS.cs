/*
 * Shows the averaged frame rate on a UILabel, refreshed every updateInterval seconds.
 */
using UnityEngine;

public class HUDFPS : MonoBehaviour {
	
	private float accum   = 0.0f;
	private int frames = 0;
	private float timeleft;
	public float updateInterval = 0.5f;
	
	// Use this for initialization
	void Start () {
  		timeleft = updateInterval;  
	}
	
	// Update is called once per frame
	void Update () {
				timeleft -= Time.deltaTime;
        // Adds one frame's rate scaled by timeScale: at 0.02 s per frame and timeScale 1 that is
        // 50, so the label shows 50.00 FPS.
        accum += Time.timeScale/Time.deltaTime;
        ++frames;
		
		if( timeleft <= 0.0 ){
			
        	float  fps = accum/frames;
        	string format = System.String.Format("{0:F2} FPS",fps);
        	GetComponent<UILabel>().text = format;
        
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
