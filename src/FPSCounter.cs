/*
 * Counts frames and, each time more than updateInterval real seconds have passed, sets fps to the
 * frames counted divided by the seconds taken, then shows it on screen with two decimals.
 */
using UnityEngine;
using System;

[Serializable]
public class FPSCounter:  MonoBehaviour {

	public float updateInterval = 0.5F;
	private double lastInterval ;
	private int frames = 0 ;
	private float fps ;
	
	public virtual void  Start (){
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
	}
	
	public virtual void OnGUI()
	{
		GUILayout.Label("" + fps.ToString("f2"));
	}
	
	public virtual void  Update (){
		++frames;
		float timeNow = Time.realtimeSinceStartup;
		if( timeNow > lastInterval + updateInterval )
		{
			// Example: 30 frames over 0.5 seconds gives 60.00.
			fps = (float)(       frames  / (timeNow - lastInterval));
			frames = 0;
			lastInterval = timeNow;
		}
	}
}
