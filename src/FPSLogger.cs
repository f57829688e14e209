/*
 * Keeps a running average frame rate. Every updateInterval real seconds it adds that interval's
 * frames per second to a total and divides by the number of intervals. It floors the result into
 * the static fpsAvg and copies it into show_fpsAvg, where the inspector can show it.
 */
using System;
using UnityEngine;

/// <summary>
/// FPS Logger.
/// </summary>
[Serializable]
public class FPSLogger:  MonoBehaviour {
	[NonSerialized]
	public static int fpsAvg;
	
	public int show_fpsAvg;
	
	public float updateInterval = 5; //	The update interval of which to measure the FPS.
	
	private double lastInterval ;
	private int frames = 0 ;
	private float fps ;
	private int counts;
	
	public virtual void  Start (){
		lastInterval = Time.realtimeSinceStartup;
		frames = 0;
		counts = 0;
		fps = 0;
		// fpsAvg is static, so starting any instance resets the value all instances share.
		fpsAvg = 0;
	}

	public virtual void  Update (){
		++frames;
		float timeNow = Time.realtimeSinceStartup;
		if( timeNow > lastInterval + updateInterval )
		{
			
			// fps holds a sum of per-interval rates, not a rate: intervals of 50 and 61 give a sum
			// of 111 and fpsAvg floor(55.5) = 55.
			fps = (float) (fps + (       frames  / (timeNow - lastInterval)));
			frames = 0;
			counts ++;
			
			fpsAvg = Mathf.FloorToInt(fps/counts);
			show_fpsAvg = fpsAvg;
			
			lastInterval = timeNow;	
		}
	}
}
