using UnityEngine;


//This script must be attached to a GUIText object in the scene.

public class HUDFPS : MonoBehaviour {
	//Attach this script as a Component of a GUIText Object to make a FPS Counter
	
	
	float accum   = 0; // FPS accumulated over the interval
	int   frames  = 0; // Frames drawn over the interval
	float timeleft; 	   // Left time for current interval
	public float updateInterval = 0.5F;
	
	void  Start(){
		// Font size is screen height over 20, e.g. 1080 px gives 54.
		timeleft = updateInterval;  
		//The font size is approximated by 1/20th of the height of the screen		
		this.GetComponent<GUIText>().fontSize = Screen.height / 20;

	}
	
	void  LateUpdate (){
	    timeleft -= Time.deltaTime;
	    // Per-frame rate scaled by timeScale, averaged over the interval. 30 frames at 1/60 s with
	    // timeScale 1 give 1800 / 30 = 60 FPS.
	    accum += Time.timeScale/Time.deltaTime;
	    ++frames;

	    // Interval ended - update GUI text and start new interval
	    if( timeleft <= 0.0)
	    {
			// display two fractional digits (f2 format)
		    float fps = accum/frames;
		    string format = System.String.Format("{0:F2} FPS",fps);
		    guiText.text = format;
			
			// Below 15 is red, 15 up to 25 is yellow, 25 and above is green.
			if(fps < 15) { guiText.material.color = Color.red;}
				else if (fps < 25) 
			{ guiText.material.color = Color.yellow;}
				else { guiText.material.color = Color.green;}
		    timeleft = updateInterval;
		    accum = 0.0F;
	  	    frames = 0;
	     }
	}
	
}
