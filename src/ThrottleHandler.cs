/*
 * Turns the Vertical input axis into a throttle lever rotation about local z. It derives
 * throttleIndicator, from -50 to 50, and Simulation._target_speed from that rotation. Euler z
 * wraps into 0 to 360, so values above 100 are read as negatives (z - 360). The static indicator
 * is also shown by the HUD sliders.
 */
using UnityEngine;


[System.Serializable]
public class ThrottleHandler : MonoBehaviour {
	public float throttle_moveRate = 50.0f;
	public float throttle_releaseRate = 30.0f;
	
	private AudioSource motor_snd;
	private Transform thisTransform;
	
	[System.NonSerialized]
	public static float throttleIndicator;
	private float speed_factor;
	// Use this for initialization
	public void OnEnable () {
		thisTransform = transform;
		
		thisTransform.localEulerAngles = new Vector3(thisTransform.localEulerAngles.x, thisTransform.localEulerAngles.y, 0);
		throttleIndicator = 0;
		
		// Without a boat the speed factor falls back to 1.
		if(Simulation._boat != null)
			speed_factor = Simulation._boat.GetComponent<MoveBoat>().b_speed_factor;
		else
			speed_factor = 1;
	
	}
	
	// Update is called every frame, if the MonoBehaviour is enabled
	public void Update () {
	
		// Throttle input is handled only while _player_damage is negative.
		if(Simulation._player_damage < 0)
		{
			// The neutral button snaps the lever, indicator and target speed to zero at once.
			if(Input.GetButtonDown("Neutral Speed"))
			{
				Simulation._target_speed = 0;
				throttleIndicator = 0;
				thisTransform.localEulerAngles = new Vector3(thisTransform.localEulerAngles.x, thisTransform.localEulerAngles.y, 0);
			}
			else
			{
				// Target speed uses the indicator from before this frame's lever move. With max
				// speed 20 and indicator 25, type 1 gives (int)(20 * 0.6 * 25 / 50) = 6; other
				// types give 10 times the speed factor, truncated.
				if(Simulation._boat_type == 1)
					Simulation._target_speed = (int) (Simulation._max_speed * 0.6f * throttleIndicator / 50);
				else
					Simulation._target_speed = (int) (Simulation._max_speed  * throttleIndicator / 50 * speed_factor);
				
				// These checks only stop input near the limits; throttle_up and throttle_down
				// clamp the exact end values.
				if(Input.GetAxis("Vertical") < 0 && throttleIndicator > -50)
					{
						throttle_down();
					}
				else if(Input.GetAxis("Vertical") > 0  && throttleIndicator <50) 
					{
						throttle_up();
					}
				else
					throttle_release();
			}
		}
	}
	
	// throttle up
	public void throttle_up()
	{
		thisTransform.Rotate(Vector3.forward * throttle_moveRate * Time.deltaTime);
		
		// Above 100 means the lever is still below zero: z = 340 gives an indicator of -20.
		if(thisTransform.localEulerAngles.z > 100)
		{
			throttleIndicator = thisTransform.localEulerAngles.z - 360;
			
		}
		else 
		{
			// Clamps the top end at 50.
			if(thisTransform.localEulerAngles.z > 50)
				thisTransform.localEulerAngles = new Vector3(thisTransform.localEulerAngles.x,thisTransform.localEulerAngles.y,50);
			
			throttleIndicator = thisTransform.localEulerAngles.z;
		}
	}
	
	// throttle down
	public void throttle_down()
	{
		thisTransform.Rotate(-Vector3.forward * throttle_moveRate * Time.deltaTime);
		if(thisTransform.localEulerAngles.z > 100)
		{
			// 310 is -50 wrapped, so the bottom end is clamped there.
			if(thisTransform.localEulerAngles.z < 310)			
				thisTransform.localEulerAngles = new Vector3(thisTransform.localEulerAngles.x,thisTransform.localEulerAngles.y,310);
			
			throttleIndicator = thisTransform.localEulerAngles.z -360;
			
		}
		else 
		{
			throttleIndicator = thisTransform.localEulerAngles.z;
			
		}
		
	}
	
	// throttle release
	public void throttle_release()
	{
		// With no input, the lever snaps to zero only inside the ±2 dead zone; otherwise it stays
		// where it was left.
		if( throttleIndicator < 2 && throttleIndicator > -2)
		{
			Simulation._target_speed = 0;
			throttleIndicator = 0;
			thisTransform.localEulerAngles = new Vector3(thisTransform.localEulerAngles.x, thisTransform.localEulerAngles.y, 0);
		}
	}
}
