/*
 * Draws the boat dashboard with Unity's immediate-mode GUI: a button panel in the lower-right
 * corner, a slider bar along the bottom left, and a round gauge with rotating needles. Start
 * scales every position and size from a 3792-pixel-wide reference layout to the current screen
 * width. OnEnable launches DigitalIndicators, which refreshes the distance, bearing and wind text
 * every 0.2 s so that OnGUI only reads cached values. OnGUI reads and writes static state on
 * Simulation and other classes, such as the button states, throttle and winch indicators, and
 * needle angles. OnDisable clears the info button state and stops the coroutines.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HUD_indicators : MonoBehaviour {
	#region VARIABLES
	public Texture2D bgGUI;
	public Texture2D bgSpeed;
	public Texture2D bgBar;
	public Texture2D speed_needle;
	public Texture2D wind_needle;
	public Texture2D target_needle;
	public AudioClip click;
	
	[System.NonSerialized]
	public static bool button_pressed = false;
	[System.NonSerialized]
	public static float current_speed_needle = 0;

	public GUISkin hudSkin;
	/// <summary>
	/// Holds GUI.matrix during each needle rotation so the rotation does not carry over to later
	/// draws.
	/// </summary>
	private Matrix4x4 matrixBackup;
	
	/// <summary>
	/// Screen width divided by the 3792-pixel reference width; on a 1920-wide screen it is about
	/// 0.506, so s_width = 1111 * 0.506, about 562.
	/// </summary>
	private float guiRatio;
	private float s_width;
	private float s_height;
	
	// SPACING
	private float posx ; 
	private float posy;
	private float bgx;
	private float bg_width;
	private float speedx;
	private float speedy;
	private float speed_width;
	private float speed_pivot;
	
	private float b_anchor_x;
	private float b_anchor_y;
	private float b_radar_x;
	private float b_radar_y;
	private float b_dive_x;
	private float b_dive_y;
	private float b_info_x;
	private float b_info_y;
	private float b_size;
	
	private float sliders_y;
	private float sliders_width;
	private float sliders_height;
	
	private float slider1_x;
	private float slider2_x;
	private float slider_width;
	private float slider_height;
	private float slider_bar_height;
	private float slider_y;
	private float sliderTxt_height;
	
	private float w_speed_x;
	private float w_speed_y;
	private float w_speed_width;
	private float w_speed_height;
	
	private float dist_x;
	private float dist_y;
	private float dist_width;
	private float dist_height;
	
	private float port_x;
	private float port_y;
	private float port_w;
	private float port_anchor_x ;
	private float port_anchor_y ;
	private float port_exit_x ;
	private float port_exit_y;
	
	public Texture2D b_Anchor_Dis;
	public Texture2D b_Radar_Dis;
	public Texture2D b_Dive_Dis;
	public Texture2D b_Info_Dis;
	
	public GUIStyle slider_red_style;
	public GUIStyle slider_orange_style;
	public GUIStyle slider_bar1;
	public GUIStyle slider_bar2;

	private string windSpeedStr;
	private string distanceStr;
	private float angle_to_destination;
	
	private bool speedVisible;
	#endregion
	
	#region START
	public IEnumerator Start () {			
		// The 1.0f forces float division; integer division would give 0 on any screen narrower
		// than 3792. The layout is computed only once, here.
		guiRatio = Screen.width * 1.0f / 3792;
		s_width = 1111 * guiRatio;
		s_height = 680 * guiRatio;
		// Anchors the panel group to the bottom-right corner; all panel buttons below are
		// positioned relative to this origin.
		posx = Screen.width - s_width; 
		posy = Screen.height - s_height;
		
		bgx = 433 * guiRatio;
		bg_width = 678  * guiRatio;
		
		// The gauge is drawn outside the panel group, so its position is taken from the screen
		// edges directly.
		speedx = Screen.width - 640 * guiRatio;
		speedy = Screen.height - 603 * guiRatio;
		speed_width = 478 * guiRatio;
		// Centre of the square gauge group, used as the rotation pivot for all three needles.
		speed_pivot = speed_width / 2;
		
		w_speed_x = 190 * guiRatio;
		w_speed_y = 350 * guiRatio;
		w_speed_width = 100 * guiRatio;
		w_speed_height = 62  * guiRatio;
		
		dist_x = 672 * guiRatio;
		dist_y = 598 * guiRatio; 
		dist_width = 90 * guiRatio;
		dist_height = 44 * guiRatio;
				
		sliders_y = Screen.height - 150 * guiRatio;
		sliders_width = 900 * guiRatio;
		sliders_height = 100 * guiRatio;
		
		slider1_x = 150 * guiRatio;
		slider2_x = 655 * guiRatio;
		
		slider_y = 40 * guiRatio;
		slider_width = 254 * guiRatio;
		slider_height = 19 * guiRatio;
		slider_bar_height = 59 * guiRatio;
		
		// Writes into the assigned GUIStyle objects, so the slider thumb size scales with the
		// screen as well.
		slider_red_style.fixedWidth = 18 * guiRatio;
		slider_red_style.fixedHeight = 20 * guiRatio;
		
		slider_orange_style.fixedWidth = 18 * guiRatio;
		slider_orange_style.fixedHeight =20 * guiRatio;
		 
		sliderTxt_height = 26 * guiRatio;
		b_size = 71 * guiRatio;
		
		b_anchor_x = 766  * guiRatio; 
		b_anchor_y = 16 * guiRatio;
		b_radar_x = 839 * guiRatio;
		b_radar_y = 51 * guiRatio;
		b_dive_x = 894 * guiRatio;
		b_dive_y = 107 * guiRatio;
		b_info_x = 935 * guiRatio;
		b_info_y = 175 * guiRatio;
		
		speedVisible = true;
		// Start does no waiting; returning an empty enumerator makes the coroutine finish at once.
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}

	public void OnEnable () {
		// Started by name with 0.2f as waitTime on every enable. StopAllCoroutines in OnDisable ends it.
		StartCoroutine("DigitalIndicators",0.2f);
	}
	#endregion	

	#region DIGITAL INDICATORS
	/// <summary>
	/// Loops until stopped by StopAllCoroutines. Because the wait comes first, each pass, including
	/// skipped ones, is spaced by waitTime.
	/// </summary>
	public IEnumerator DigitalIndicators (float waitTime)
	{
		while(true)
		{
			yield return new WaitForSeconds(waitTime);

			 // In these modes the cached strings and angle keep their last values.
			 if(Simulation._mode_port || Simulation._mode_photo || Simulation._mode_menu || Simulation._mode_treasure || Simulation._mode_dive || Pause._IsGamePaused)
				continue;

			// -1 means no destination is set.
			if(Simulation._destination_port != -1)
			{
				Vector2 targetSpot = Simulation._portsPosition[Simulation._destination_port];
				Transform boat_transform = Simulation._boat.transform;

				// Distance is measured in the horizontal XZ plane, where the port's Vector2 y
				// holds world z. CeilToInt rounds up, so a target at (300, 400) with the boat at
				// the origin gives 500 and distanceStr "5.0".
				Simulation._distanceToDestination = Mathf.CeilToInt(Vector2.Distance (targetSpot, new Vector2(boat_transform.position.x,boat_transform.position.z)));
				distanceStr = (Simulation._distanceToDestination * 0.01f).ToString("f1");

				// Converts the target into the boat's local space at height 0. Atan2(x, z) then
				// gives the bearing from the boat's forward axis; a target straight to the right
				// gives 90.
				Vector3 localTarget = boat_transform.InverseTransformPoint(targetSpot.x,0,targetSpot.y);
				angle_to_destination = Mathf.Atan2(localTarget.x,localTarget.z ) * Mathf.Rad2Deg;
			}
			else
			{
				distanceStr = string.Empty;
				// -1 is also published through Simulation as the "no destination" value.
				Simulation._distanceToDestination = -1;
			}
			
			// Wind text is refreshed whether or not a destination is set.
			windSpeedStr = Weather._wind_speed.ToString();
		}
	}
	#endregion

	#region ON GUI
	/// <summary>
	/// StopAllCoroutines also cancels a pending disableInfo timer; OnEnable restarts the indicator
	/// loop.
	/// </summary>
	public void OnDisable () {
		Simulation._b_info = 0;
		StopAllCoroutines();
	}


	/// <summary>
	/// After 60 s the info button goes from 2 back to 0, but only if its state is still 2 at that
	/// moment.
	/// </summary>
	public IEnumerator disableInfo () {
		
		yield return new WaitForSeconds(60);
		if (Simulation._b_info == 2) Simulation._b_info = 0;
		
	}

	/// <summary>
	/// OnGUI can run several times per frame, once per GUI event, so button_pressed and
	/// speedVisible are reset on every call. Later parts depend on speedVisible as set by the radar
	/// and dive buttons earlier in the same call.
	/// </summary>
	public void OnGUI () {
		
		if (Simulation._mode_photo || Simulation._mode_menu || Simulation._mode_preview || Simulation.BIDProperty_inst.gameObject.active || Pause._IsGamePaused || Simulation._mode_port) return;
		
		GUI.skin = hudSkin;

		button_pressed = false;
		speedVisible = true;
		// Coordinates inside this group are relative to posx, posy.
		GUI.BeginGroup (new Rect(posx,posy,s_width,s_height));
			
			GUI.DrawTexture(new Rect(bgx,0,bg_width,s_height),bgGUI,ScaleMode.StretchToFill);
			
			// ******* ANCHOR BUTTON					
			if (Simulation._b_anchor == 0) GUI.DrawTexture(new Rect(b_anchor_x,b_anchor_y,b_size,b_size),b_Anchor_Dis,ScaleMode.StretchToFill);
			// Anchor Button available
			else if (Simulation._b_anchor == 1) {
				// The docking coroutine is started on the DockingMode instance, so it runs on that
				// object.
				if (GUI.Button(new Rect(b_anchor_x,b_anchor_y,b_size,b_size),string.Empty,"b_Anchor")) {
					AudioSource.PlayClipAtPoint(click, Vector3.zero);
					button_pressed = true;
					Simulation.DockingMode_inst.StartCoroutine_Auto(Simulation.DockingMode_inst.buttonAnchorOn());
				}
			}
			else {
				// Any anchor state other than 0 or 1 shows the undock button.
				if (GUI.Button(new Rect(b_anchor_x,b_anchor_y,b_size,b_size),string.Empty,"b_Undock")) {
					AudioSource.PlayClipAtPoint(click, Vector3.zero);
					button_pressed = true;
					Simulation.DockingMode_inst.buttonAnchorCancel();
				}
			}
			
			// ******* INFO BUTTON					
			if (Simulation._b_info  == 0) GUI.DrawTexture(new Rect(b_info_x,b_info_y,b_size,b_size),b_Info_Dis,ScaleMode.StretchToFill);
			else {
				if (GUI.Button(new Rect(b_info_x,b_info_y,b_size,b_size),string.Empty,"b_Info")) {
					AudioSource.PlayClipAtPoint(click, Vector3.zero);
					button_pressed = true;
					
					// The current message is added on every click. Only a click in state 1
					// switches to 2 and starts the 60 s timer.
					Simulation.Messages_inst.AddMessage(Simulation._currentMessage);
					
					// la derniere fois il etait dispo on l'active 
					if (Simulation._b_info  == 1) {
						Simulation._b_info  = 2;
						StartCoroutine_Auto (disableInfo());
					}
				}
			}
			
			
			// ******* RADAR BUTTON
			if (Simulation._b_radar == 0)
				GUI.DrawTexture(new Rect(b_radar_x,b_radar_y,b_size,b_size),b_Radar_Dis,ScaleMode.StretchToFill);
			
			// RADAR ON
			else if (Simulation._b_radar == 1) {
				if (GUI.Button(new Rect(b_radar_x,b_radar_y,b_size,b_size),string.Empty,"b_Radar")) {
					AudioSource.PlayClipAtPoint(click, Vector3.zero);
					button_pressed = true;
					Simulation._radar.active = true;
					Simulation._b_radar  = 2;
				}
			}
			
			// RADAR OFF
			else {
				// While the radar is on, the speed gauge drawn later in this call is hidden;
				// clicking to turn it off restores it in the same call.
				speedVisible = false;
				if (GUI.Button(new Rect(b_radar_x,b_radar_y,b_size,b_size),string.Empty,"b_Radar_On")) {
					AudioSource.PlayClipAtPoint(click, Vector3.zero);
					button_pressed = true;
					Simulation._radar.active = false;
					Simulation._b_radar = 1;
					speedVisible = true;
				}
			}
		
			
			// ******* WATER BUTTON			
			
			if (Simulation._b_dive == 0)
				GUI.DrawTexture(new Rect(b_dive_x,b_dive_y,b_size,b_size),b_Dive_Dis,ScaleMode.StretchToFill);
		
			// DIVVE OFF
			else if (Simulation._b_dive == 1) {
				if (GUI.Button(new Rect(b_dive_x,b_dive_y,b_size,b_size),string.Empty,"b_Dive")) {
					 button_pressed = true;
					// With no diving gear, a popup is shown instead of starting the dive.
					if (Simulation._divingGear == 0) 
						Simulation.PopUp_inst.StartCoroutine_Auto (Simulation.PopUp_inst.Show_Immediate(StartGame.str_nohaveGear));
					else
						Simulation.Treasure_inst.StartCoroutine_Auto (Simulation.Treasure_inst.dive());
				}
			}
			// DIVE ON
			else {
				if (GUI.Button(new Rect(b_dive_x,b_dive_y,b_size,b_size),string.Empty,"b_Dive_On")) {
					 button_pressed = true;
					// Hides the speed gauge for the rest of this call.
					speedVisible = false;
					Simulation.Treasure_inst.StartCoroutine_Auto (Simulation.Treasure_inst.backToBoat(1));
				}
			}	
		
			// Shows an empty label when no destination is set.
			GUI.Label(new Rect(dist_x,dist_y,dist_width,dist_height),distanceStr,"digitalStyle");	
		GUI.EndGroup ();
		
		// In dive mode the slider bar and all gauges are skipped.
		if (!Simulation._mode_dive) {
		
			// **************************************************************
			// ******* SLIDERS
			GUI.BeginGroup (new Rect(0,sliders_y,sliders_width,sliders_height));
			
					// SLIDER STEERING
					if (Simulation._mode_docking) {	
						GUI.DrawTexture(new Rect(slider1_x,0,slider_width,slider_bar_height),bgBar,ScaleMode.StretchToFill);				
						GUI.Label(new Rect(slider1_x,0,slider_width,sliderTxt_height),StartGame.str_Steering,"str_Bar");
						// The sliders only display values: the return of HorizontalSlider is
						// discarded. An indicator of exactly 0 shows the red thumb at the centre
						// of the -50 to 50 range.
						if (ThrottleHandler.throttleIndicator == 0)
							GUI.HorizontalSlider (new Rect(slider1_x,slider_y,slider_width,slider_height), 0.0f,-50,50,slider_bar1,slider_red_style);
						else
							GUI.HorizontalSlider (new Rect(slider1_x,slider_y,slider_width,slider_height), ThrottleHandler.throttleIndicator,-50,50,slider_bar1,slider_orange_style);
					
					// SLIDER SAIL
					} else if (Simulation._boat_type == 1 && Simulation._mode_sailing) {
					
						GUI.DrawTexture(new Rect(slider1_x,0,slider_width,slider_bar_height),bgBar,ScaleMode.StretchToFill);				
						GUI.Label(new Rect(slider1_x,0,slider_width,sliderTxt_height),StartGame.str_Trimming,"str_Bar");
						// The winch range is 0 to 18.6; values of 0 or below show the red thumb at
						// 0.
						if (WinchHandler.winchIndicator <= 0)
							GUI.HorizontalSlider (new Rect(slider1_x,slider_y,slider_width,slider_height), 0.0f,0,18.6f,slider_bar1,slider_red_style);
						else
							GUI.HorizontalSlider (new Rect(slider1_x,slider_y,slider_width,slider_height), WinchHandler.winchIndicator,0,18.6f,slider_bar1,slider_orange_style);
							
					// SLIDER STEERING	
					} else {
						
						GUI.DrawTexture(new Rect(slider1_x,0,slider_width,slider_bar_height),bgBar,ScaleMode.StretchToFill);				
						GUI.Label(new Rect(slider1_x,0,slider_width,sliderTxt_height),StartGame.str_Steering,"str_Bar");
						// boat throttle
						if (ThrottleHandler.throttleIndicator == 0)
							GUI.HorizontalSlider (new Rect(slider1_x,slider_y,slider_width,slider_height), 0.0f,-50,50,slider_bar1,slider_red_style);
						else
							GUI.HorizontalSlider (new Rect(slider1_x,slider_y,slider_width,slider_height), ThrottleHandler.throttleIndicator,-50,50,slider_bar1,slider_orange_style);
						
					}
			GUI.EndGroup ();
			
			
			// **************************************************************
			// ******* SPEED INDICATOR
			if(speedVisible)
			{
				// Drawn only when the radar and dive handling above left speedVisible true.
				GUI.BeginGroup (new Rect(speedx,speedy,speed_width,speed_width));
					GUI.DrawTexture(new Rect(0,0,speed_width,speed_width),bgSpeed,ScaleMode.StretchToFill);
						
					// wind speed			
					GUI.Label(new Rect(w_speed_x,w_speed_y,w_speed_width,w_speed_height),windSpeedStr,"digitalStyle");	
					
					// backup matrix
					matrixBackup = GUI.matrix;
					// RotateAroundPivot changes GUI.matrix, so the needle texture is drawn
					// rotated; the backup is restored right after.
					GUIUtility.RotateAroundPivot(current_speed_needle, new Vector2(speed_pivot,speed_pivot));
					GUI.DrawTexture(new Rect(0,0,speed_width,speed_width),speed_needle,ScaleMode.StretchToFill);
					GUI.matrix = matrixBackup;
				GUI.EndGroup ();
			}
			
			// The gauge group is opened again so the wind and target needles still appear when the
			// speed gauge is hidden.
			GUI.BeginGroup (new Rect(speedx,speedy,speed_width,speed_width));
				// backup matrix
				matrixBackup = GUI.matrix;			
				
				// The wind needle is rotated by the apparent wind angle from Weather.
				GUIUtility.RotateAroundPivot(Weather._apparent_wind, new Vector2(speed_pivot,speed_pivot));
				GUI.DrawTexture(new Rect(0,0,speed_width,speed_width),wind_needle,ScaleMode.StretchToFill);
				
				// restaure matrix
				GUI.matrix = matrixBackup;
				
				// TARGET
				if(Simulation._destination_port != -1)
				{
					// backup matrix
					matrixBackup = GUI.matrix;
					
					// Uses the bearing cached by DigitalIndicators, so it can lag by up to 0.2 s.
					GUIUtility.RotateAroundPivot(angle_to_destination, new Vector2(speed_pivot, speed_pivot));
					GUI.DrawTexture(new Rect(0, 0, speed_width, speed_width), target_needle, ScaleMode.StretchToFill);
					
					// restaure matrix
					GUI.matrix = matrixBackup;
				}
			GUI.EndGroup ();
		}
	}
	#endregion
}
