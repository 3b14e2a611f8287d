/*
 * Shows a frames-per-second reading in the attached GUIText, averaged over updateInterval seconds
 * and coloured by speed. The counter survives scene loads.
 */
using UnityEngine;

public class FPSCOUNTER : MonoBehaviour {
	private float accum   = 0; // FPS accumulated over the interval
	private int   frames  = 0; // Frames drawn over the interval
	private float timeleft = 0; // Left time for current interval
	public  float updateInterval = 0.5f;

	void Awake () {
		DontDestroyOnLoad(this);
	}
	
	void Start () {
		timeleft = updateInterval;  
	}
	
	void Update () 
	{
		if( guiText ) 
		{
			timeleft -= Time.deltaTime;
			// Each frame adds its instant rate scaled by timeScale. At timeScale 1 with 1/60 s
			// frames, 30 frames give accum 1800, which is 60 FPS after 0.5 s.
			accum += Time.timeScale/Time.deltaTime;

			++frames;

			if( timeleft <= 0.0 ) 
			{
				float fps = accum/frames;	
				string format = System.String.Format("{0:F2} FPS",fps);
				guiText.text = format;

				// Below 10 FPS shows red, from 10 to under 30 shows yellow, and anything higher
				// shows white.
				if (fps < 10)
					guiText.material.color = Color.red;
				else if(fps < 30)
					guiText.material.color = Color.yellow;
				else
					guiText.material.color = Color.white;
	
				timeleft = updateInterval;
				accum = 0.0f;
				frames = 0;
			}
		}
	}
}
