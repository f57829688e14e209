using UnityEngine;
using System.Collections;

/// <summary>
/// Each tick reads Weather._apparent_wind and sets Simulation._target_speed by linear interpolation
/// between neighbouring sail_ arrays. Every sail_ array needs an entry for each _adjust_sail value
/// in use.
/// </summary>
[System.Serializable]
public class Navigate : MonoBehaviour {
	
	// Script used for the navigation of the player buoy
	
	// global handles to access variables
	
	private AudioSource inirons_snd;
	private Sailboat sailboat;
	
	[System.NonSerialized]
	public static float _new_sails_turn;	// angle to turn the sails
	[System.NonSerialized]
	public static int _sails_turn_direction; 	// flag to determine whether the sails are currently on starboard (-1) or portside (1)
	[System.NonSerialized]
	public static int _adjust_sail;   // 0-full sail, 1-3/4 sails, 2-1/2 sails, 3-1/4 sails, 4-backdeck
	[System.NonSerialized]
	public static int _boat_animation; 	// determines whether to play an animation or not: 0-don't play animation, 1-play starboard attack animation, 2-play portside attack animation
	
	// sail trim for each sailing point of sail
	// sail state: 	0-full sail, 1-3/4 sails, 2-1/2 sails, 3-1/4 sails, 4-backdeck
	// speeds: not sailing, close-hauled, close-reach, beam-reach, broad-reach, downwind, downwind with full sails
	public float[] sail_Closehauled;
	public float[] sail_Closereach;
	public float[] sail_Beamreach;
	public float[] sail_Broadreach;
	public float[] sail_Downwind;	
	public float[] sail_Downwind_full;	
	public float sail_inirons = 3.3f;
	
	public int CaptainSays = 0;
	/// <summary>
	/// Boxed int compared with object.Equals. Starting at -1 matches no CaptainSays value, so the
	/// first advice is always shown.
	/// </summary>
	public object captainAdvices_last = -1;
	
	public void Start () {
		inirons_snd = transform.Find("Audio - InIrons").GetComponent<AudioSource>();
		sailboat = gameObject.GetComponent<Sailboat>();
		_new_sails_turn = 0;
		_sails_turn_direction = 1;	// defaults to turn the sails to portside
		_adjust_sail = 0;   // 0-full sail, 1-3/4 sails, 2-1/2 sails, 3-1/4 sails, 4-backdeck
		CaptainSays = 0;
		captainAdvices_last = -1;
		_boat_animation = 1;
	}
	
	public void OnEnable () {
		// Started by name so that one argument can be passed. OnDisable stops both, and
		// re-enabling starts fresh copies.
		StartCoroutine("CalculateSpeed", 0.5f);
		StartCoroutine("captainAdvices", 5f);
	}

	public void OnDisable () {
		StopAllCoroutines();
	}
	
	public IEnumerator CalculateSpeed (float waitTime) {
		
		float s1 = 0;						// speed low bound
		float s2 = 0;						// speed high bound
		// Starts at 0, so the in-irons sound plays on the first tick.
		int temp_wind_angle = 0;			// the angle of wind relative to the bow, range: [0..180]
	
		while (true) {
			yield return new WaitForSeconds (waitTime);
			
			// play in irons snd
			if(temp_wind_angle < 21)
			{
				if(!inirons_snd.isPlaying)
				{
					inirons_snd.Play();
				}
			}
			else
			{
				if(inirons_snd.isPlaying)
				{
					inirons_snd.Stop();
				}
			}

			if(Input.GetButton("Break (Sailboats)"))
			{
				// breaking is done and managed by Sailboat script
			}
			else
			{
				// Values above 9 mean an animation is running; the sound check above still runs.
				if(_boat_animation > 9) continue;	// currently animating, skip this round
				
				// Mirrors the port side onto 0..180, e.g. 300 becomes 60. Exactly 180 stays on
				// this side.
				if(Weather._apparent_wind > 180) // use the mirror angle for the speed
				{
					// The animation value only changes when the boat switches side or has just
					// left irons; otherwise it keeps its value.
					if((_boat_animation == 2 || _boat_animation == 0))
					{
						_boat_animation = 1;
					}
					
					temp_wind_angle = 360-Weather._apparent_wind;	// mirror angle, use it to calculate speed
					
					// Flips the sail angle and sets the tack only when the side changes, not on
					// every tick.
					if(_sails_turn_direction == 1)	// portside, we have to turn to starboard
					{
						_new_sails_turn = -_new_sails_turn;
						Sailboat._tack = 1;
					}
					
					_sails_turn_direction = -1;	// indicate new sails turn to starboard (-1)
				}
				else
				{
					if((_boat_animation == 1 || _boat_animation == 0)) 		// indicate which animation to play
					{
						_boat_animation = 2;
					}
					
					temp_wind_angle = Weather._apparent_wind;	// calculate speed for apparent wind angle				
				
					if(_sails_turn_direction == -1)	// starboard, we have to turn to portside
					{
						_new_sails_turn = -_new_sails_turn;
						Sailboat._tack = -1;
					}
					
					_sails_turn_direction = 1;	// indicate new sails turn to portside (1)
				}
				
				// s1, s2 are used within the logic for interpolation
				// s2 < s1 means decreasing function, s2 > s1 means increasing function
				
				if(temp_wind_angle<21)														// in irons
				{
					// Reset to 0 so the next tick out of irons sets the animation again.
					_boat_animation = 0;
					CaptainSays = 0;
					Simulation._target_speed = sail_inirons;
					sailboat.adjust_sails();
				}
				else if(temp_wind_angle>150 && temp_wind_angle<=180)						// downwind
				{
					CaptainSays = 1;
					s1 = sail_Downwind[_adjust_sail];									// downwind sails
					s2 = sail_Downwind_full[_adjust_sail];								// downwind with full sails	   
					
					// Both formulas give the same straight line, reaching s2 at 180. E.g. s1=4,
					// s2=6, angle 165 gives 5.
					if(s2 >= s1) Simulation._target_speed = s1+(temp_wind_angle-150)*(s2 - s1)/30;
					if(s1 >  s2) Simulation._target_speed = s1-(temp_wind_angle-150)*(s1 - s2)/30;
						
					sailboat.adjust_sails();
				}
				else if(temp_wind_angle>=20 && temp_wind_angle<=55)							// close-hauled
				{
					CaptainSays = 2;
					Simulation._target_speed = sail_Closehauled[_adjust_sail];			// close hauled sails
					s1 = sail_Closehauled[_adjust_sail];
					s2 = sail_Closereach[_adjust_sail];
					
					if(s2 >= s1)
					{
						// E.g. s1=2, s2=4, angle 40: 2 + 20*2/35 ≈ 3.14.
						Simulation._target_speed = s1+(temp_wind_angle-20)*(s2 - s1)/35;			
						sailboat.adjust_sails();
					}
					else if(s2 < s1)
					{
						Simulation._target_speed = s1-(temp_wind_angle-20)*(s1 - s2)/35;
						sailboat.adjust_sails();
					}
				}
				else if(temp_wind_angle>55 && temp_wind_angle<=80)							// close-reach
				{
					CaptainSays = 3;
					s1 = sail_Closereach[_adjust_sail];
					s2 = sail_Beamreach[_adjust_sail];
					
					if(s2 >= s1)
					{
						Simulation._target_speed = s1+(temp_wind_angle-55)*(s2 - s1)/25;
						sailboat.adjust_sails();
					}
					else if(s2 < s1)
					{
						Simulation._target_speed = s1-(temp_wind_angle-55)*(s1 - s2)/25;
						sailboat.adjust_sails();
					}
				}
				else if(temp_wind_angle>80 && temp_wind_angle<=110)							// beam-reach
				{
					CaptainSays = 4;
					s1 = sail_Beamreach[_adjust_sail];
					s2 = sail_Broadreach[_adjust_sail];
					
					if(s2 >= s1)
					{
						Simulation._target_speed = s1+(temp_wind_angle-80)*(s2 - s1)/30;
						sailboat.adjust_sails();
					}
					else if(s2 < s1)
					{
						Simulation._target_speed = s1-(temp_wind_angle-80)*(s1 - s2)/30;
						sailboat.adjust_sails();
					}
				}
				else if(temp_wind_angle>110 && temp_wind_angle<=150)						// broad-reach
				{
					CaptainSays = 5;
					s1 = sail_Broadreach[_adjust_sail];
					s2 = sail_Downwind[_adjust_sail];
					
					if(s2 >= s1)
					{
						Simulation._target_speed = s1+(temp_wind_angle-110)*(s2 - s1)/40;
						sailboat.adjust_sails();
					}
					else if(s1 > s2)
					{
						Simulation._target_speed = s1-(temp_wind_angle-110)*(s1 - s2)/40;
						sailboat.adjust_sails();
					}
				}
			}
		}
	}
	
	public IEnumerator captainAdvices(float waitTime)
	{
		// The budget is rechecked every pass, so the coroutine ends for good once it reaches 0. If
		// it is 0 or less at start, the coroutine never runs.
		while (Simulation._captainAdvices>0) {
			yield return new WaitForSeconds (waitTime);
			
			if(Pause._IsGamePaused) continue;
			
			// do not show advices...
			if(Simulation._mode_docking) continue;
			if(Simulation._mode_port) continue;
			if(Simulation._missionId!=-1) continue;
			if(Simulation._mode_dive) continue;
			
			// double-check not duplicate
			
			if(!object.Equals(captainAdvices_last, CaptainSays))
			{
				Simulation._captainAdvices--;
				
				captainAdvices_last = CaptainSays;
				
				show_CaptainWarning();
			}
		}
	}
	
	public void show_CaptainWarning()
	{
		if(CaptainSays==0)
		{
			Simulation.Messages_inst.AddMessage("IN IRONS!!! You'll stop dead in the water, and get caught in a nasty situation");
		}
		else if(CaptainSays==1)
		{
			Simulation.Messages_inst.AddMessage("Looking downwind? You may want to turn a bit, or risk to gibe!");
		}
		else if(CaptainSays==2)
		{
			Simulation.Messages_inst.AddMessage("Looking close-hauled! If you can't go faster, you better turn a bit!");
		}
		else if(CaptainSays==3)
		{
			// _adjust_sail of exactly 2 shows no message here. For CaptainSays 4, 3 does the same.
			if(_adjust_sail>2) Simulation.Messages_inst.AddMessage("Looking close-hauled! If you can't go faster, you better turn a bit!");
			if(_adjust_sail<2) Simulation.Messages_inst.AddMessage("Time to adjust the sails, captain!");
		}
		else if(CaptainSays==4)
		{
			if(_adjust_sail>3) Simulation.Messages_inst.AddMessage("Looking close-hauled! If you can't go faster, you better turn a bit!");
			if(_adjust_sail<3) Simulation.Messages_inst.AddMessage("Time to adjust the sails, captain!");
		}
		else if(CaptainSays==5)
		{
			Simulation.Messages_inst.AddMessage("Looking downwind? Prepare to gibe!");
		}
	}
}
