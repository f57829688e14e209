/*
 * Runs a rope-throwing mission against a randomly chosen dock. OnEnable resets the counters and
 * starts showCameraPreview, which activates the dock and runs a short camera preview. Update
 * checks the failure conditions each frame, lets a right-click toggle aiming, and lets a
 * left-click while aiming call ThrowRope. A raycast hit on a "cruiseDock" object starts
 * attachedRope, which rewards the player and shows a fading success panel; any other result starts
 * missedRope. ropeThrowing, finished, success, alpha and scrolly carry state between Update, the
 * coroutines and OnGUI, and every ending runs Wrap_Up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[System.Serializable]

public class Mission1 : MonoBehaviour 
{
	// Attributes
	
	public GUISkin hudSkin;
	public GameObject[] dockPrefab;
	public Texture2D crosshair;
	public Texture2D successTex;
	public AudioClip stampSound, throwSound, shipHorn, splashSound; 
	public GameObject _ropePrefab;
	public AudioClip missionSuccessMusic;
	private GameObject dock_item;
	private bool ropeThrowing;
	private bool finished;
	private GameObject sailFRONT;
	private int attemptsTotal;
	private int attemptsCount;
	private String attemptsStr;
	
	private String pointsStr;
	private int tut_phase;
	private float hitDistance;
	
	// Control Vars
	private Boolean success = false;
	private float alpha = 0;
	
	// Helper Vars
	private int lbl_x;
	private int lbl_y;
	private int tex_x;
	private int tex_y;
	private float cross_x;
	private float cross_y;
	private int scrolly;
	
	// Methods
	public virtual void Start()
	{
		// These positions are computed once, from the screen size at start. On a 1920-wide screen
		// lbl_x is 960 - 130 = 830, which centres the 260-wide label.
		lbl_x = Screen.width / 2 - 130;
		lbl_y = Screen.height - 100;		
		tex_x = Screen.width / 2 - 192;
		tex_y = Screen.height / 2 - 100;		
		cross_x = Screen.width / 2 - 25;
		cross_y = Screen.height / 2 - 24;
	}
	public virtual void OnEnable()
	{
		if (Simulation._mission1 == null)
		{
			return;
		}
		Simulation._mode_cruise = false;
		this.tut_phase = 0;
		this.ropeThrowing = false;
		
		this.success = false;
		
		// attemptsTotal is both the denominator of the "n/5" counter and the miss count at which
		// missedRope fails the mission.
		this.attemptsTotal = 5;
		
		this.attemptsCount = 0;
		
		Simulation._b_radar = 1;
		
		(Simulation._ding_snd.GetComponent(typeof(AudioSource)) as AudioSource).Play();
		
		this.finished = false;
		
		this.pointsStr = "";
		this.scrolly = 0;
		
		if (Simulation._boat_type == 1)
		{
			// sailFRONT is only looked up for boat type 1, and Update and disableStuff only touch
			// it under the same check.
			this.sailFRONT = Simulation._boat.transform.Find("FrontSail").gameObject;
		}
		
		// The coroutine runs up to its first wait inside this call, so dock_item is already set
		// when Update first reads it.
		this.StartCoroutine_Auto(this.showCameraPreview());
	}
	
	public virtual void OnGUI()
	{
		GUI.skin = this.hudSkin;
		
		GUI.Label(new Rect(this.lbl_x, this.lbl_y, 260, 70), this.attemptsStr, "fntDigitCenter20");
		
		if (Simulation._mode_cruise)
		{
			GUI.DrawTexture(new Rect(this.cross_x, this.cross_y, 50, 47), this.crosshair);
		}
		
		// Success Screen... New GameObject or Texture?
		if (this.success)
		{
			GUI.color = new Color(1, 1, 1, this.alpha);
			
			GUI.DrawTexture(new Rect(this.tex_x, this.tex_y, 388, 198), this.successTex);
			
			GUI.Label(new Rect(this.tex_x, this.tex_y - this.scrolly, 360, 200), this.pointsStr, "fnt_whoa");
		}
	}
	public virtual void Update()
	{
		// Timeout / REPU
		if (Simulation._player_time_remaining < 1)
		{
			// The checks run in this order, and the first one that holds fails the mission and
			// wraps up before any mouse input is read.
			this.missionFailed(0);
			
			this.Wrap_Up();
		}
		else
		{
			// Switch to DockingMission (1)
			if (Simulation._mode_docking)
			{
				this.missionFailed(3);
				
				this.Wrap_Up();
			}
			else
			{
				// Too distant
				if (Simulation._player_damage >= 0)
				{
					this.missionFailed(0);
					
					this.Wrap_Up();
				}
				else
				{
					// Tutorial
					if (CruisePath._cruiseNear)
					{
						// tut_phase moves from 0 to 1 when the ship is near, and from 1 to 2 once
						// the dock's material is red, so each hint appears once.
						if (this.tut_phase == 0)
						{
							this.tut_phase = 1;
							
							Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.Show_Immediate(StartGame.str_shipNear));
						}
						
						// This hack allows to display motionless targets too
						if (this.dock_item.renderer.material.color == Color.red && this.tut_phase == 1)
						{
							this.tut_phase = 2;
							
							Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.Show_Immediate(StartGame.str_dockNear));
							
							Simulation.Functions_inst.Message_Help_Always(StartGame.str_tutorial_AlwaysC);
						}
					}
					
					// Right-click enters aiming only when not already aiming and the mission is
					// not finished. Any other right-click leaves aiming through disableStuff.
					if (Input.GetMouseButtonUp(1))
					{
						if (!Simulation._mode_cruise && !this.finished)
						{
							Simulation._mode_cruise = true;
							
							if (Simulation._mode_menu)
							{
								Simulation.KeyPress_inst.hideMenu();
							}
							
							(Simulation._camera.GetComponent(typeof(Collider)) as Collider).isTrigger = true;
							
							if (Simulation._boat_type == 1)
							{
								this.sailFRONT.active = false;
							}
							
							Cameras.SelectCamera(6);
						}
						else
						{
							this.disableStuff();
						}
					}
					if (Simulation._mode_cruise)
					{
						if (Input.GetMouseButtonUp(0))
						{
							if (HUD_indicators.button_pressed == true)
							{
							}
							else
							{
								// ropeThrowing blocks a new throw until the running attachedRope
								// or missedRope coroutine clears it.
								if (this.ropeThrowing)
								{
									// Don't do nothing
								}
								else
								{
									this.ThrowRope();
									
									// Hits count as attempts too, so the third throw shows "3/5".
									this.attemptsCount++;
									
									this.attemptsStr = this.attemptsCount.ToString() + "/" + this.attemptsTotal.ToString();
								}
							}
						}
					}
				}
			}
		}
	}

	public virtual void ThrowRope()
	{
		// If MyBoat were layer 8, the mask would be 256, and inverting it keeps every layer except
		// 8. The ray therefore passes through the player's boat.
		int mask = 1 << LayerMask.NameToLayer("MyBoat");
		
		
		mask = ~mask; // Invert, so ignore targets
		
		this.ropeThrowing = true;
		
		RaycastHit hit = new RaycastHit();
		
		if (Physics.Raycast(Simulation._camera.transform.position, Simulation._camera.transform.forward, out hit, 80, mask))
		{
			Debug.Log("@@" + Time.time + " HIT: " + hit.transform.name);
			
			if (hit.transform.tag == "cruiseDock")
			{
				this.hitDistance = hit.distance;
				
				this.StartCoroutine_Auto(this.attachedRope());
				
				// Stop boat. Finish.
				Simulation._target_speed = 0;
				
				Simulation._current_speed = 0;
				
				this.finished = true;
				
				// Cruise success
				Simulation.Functions_inst.updateCompletedMissions(true);
				Simulation._missionItems = 0;
				
				// The integer Range excludes its upper bound, so the gain is 8 to 14.
				int reputationGain = UnityEngine.Random.Range(8, 15);
				
				Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.playerReputation(reputationGain));
				
				this.disableStuff();
			}
			else
			{
				this.StartCoroutine_Auto(this.missedRope());
			}
		}
		else
		{
			this.StartCoroutine_Auto(this.missedRope());
		}
	}
	
	public virtual IEnumerator attachedRope()
	{
		GameObject _rope = UnityEngine.Object.Instantiate(this._ropePrefab, this.dock_item.transform.position, Quaternion.identity) as GameObject;
		// The code waits one frame after spawning before wiring the rope's ends to the dock and
		// the boat.
		yield return null;
		Rope2 rope_script = _rope.GetComponent(typeof(Rope2)) as Rope2;
		rope_script.PointA = this.dock_item;
		rope_script.PointB = Simulation._boat;
		rope_script.RebuildRope();
		
		AudioSource.PlayClipAtPoint(this.throwSound, Simulation._camera.transform.position);
		
		// Only long throws pay. A hit at 35 units adds 100 money and sets the points text, while a
		// hit at 15 leaves pointsStr empty. Int32.Parse throws if _player_money is not an integer
		// string.
		if (this.hitDistance > 20)
		{
			this.pointsStr = "100" + StartGame.moneySymbol;
			
			Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.setMoney(System.Int32.Parse(Simulation._player_money) + 100));
		}
		
		yield return new WaitForSeconds(2.5f);
		
		// Show up square
		this.success = true;
		
		AudioSource.PlayClipAtPoint(this.stampSound, Simulation._camera.transform.position);
		
		// This waits for the fade, which takes about 3 seconds as alpha falls from 0.5 to 0.
		// FadeOnGUIAlpha clears success when it finishes.
		yield return this.StartCoroutine_Auto(this.FadeOnGUIAlpha(3, Fade.Out));
		
		// Congratulations + money
		Simulation.Functions_inst.PlayAudioClip(this.missionSuccessMusic, Vector3.zero, 0.3f);
		
		Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.Show_Immediate(StartGame.str_docked));
		
		Simulation.Messages_inst.AddMessage(StartGame.str_undock_advice);
		
		this.ropeThrowing = false;
		
		// Holy invisible, Mr. Wayne
		yield return new WaitForSeconds(7);
		
		// Every object tagged ropeLink is destroyed, not only the rope spawned above.
		GameObject[] ropes = GameObject.FindGameObjectsWithTag("ropeLink");
		
		{
			int ropeCount = ropes.Length;
			for (int i = 0; i < ropeCount; i++)
			{
				rope_script = ropes[i].GetComponent(typeof(Rope2)) as Rope2;
				
				rope_script.DestroyRope();
				
				UnityEngine.Object.Destroy(ropes[i]);
			}
		}
		
		UnityEngine.Object.Destroy(this.GetComponent(typeof(LineRenderer)));
		
		this.dock_item.active = false;
		
		this.Wrap_Up();
	}

	public virtual IEnumerator missedRope()
	{
		// ropeEnd must fall from car height
		GameObject ropeEnd = new GameObject("ropeEnd");
		
		// The rope end starts 15 units ahead of the camera and falls once gravity is switched on
		// after wiring.
		ropeEnd.transform.position = Simulation._camera.transform.TransformPoint(Vector3.forward * 15);
		
		ropeEnd.AddComponent("Rigidbody");
		
		GameObject _rope = UnityEngine.Object.Instantiate(this._ropePrefab, ropeEnd.transform.position, Quaternion.identity) as GameObject;
		
		yield return null;
		
		Rope2 rope_script = _rope.GetComponent(typeof(Rope2)) as Rope2;
		
		rope_script.PointA = ropeEnd;
		
		rope_script.PointB = Simulation._boat;
		
		rope_script.RebuildRope();
		(ropeEnd.GetComponent(typeof(Rigidbody)) as Rigidbody).useGravity = true;
		
		AudioSource.PlayClipAtPoint(this.throwSound, Simulation._camera.transform.position);
		
		// This polls every frame until the end reaches height 0 or below; only then is the rope
		// removed.
		while (ropeEnd.transform.position.y > 0)
		{
			yield return null;
		}
		
		AudioSource.PlayClipAtPoint(this.splashSound, _rope.transform.position);
		
		(_rope.GetComponent(typeof(Rope2)) as Rope2).DestroyRope();
		
		UnityEngine.Object.Destroy(_rope);
		
		UnityEngine.Object.Destroy(ropeEnd);
		
		yield return null;
		
		this.ropeThrowing = false;
		
		// The fifth miss of five makes the count 5, which equals the total, so the mission fails
		// with type 2.
		if (this.attemptsCount == this.attemptsTotal)
		{
			this.missionFailed(2);
			
			this.Wrap_Up();
		}
	}
	
	// Just before starting
	public virtual IEnumerator showCameraPreview()
	{
		// Choose a random dock to reach
		int _dockIndex = UnityEngine.Random.Range(0, this.dockPrefab.Length);
		
		// Range(0, Length) on integers always gives a valid index, but an empty array makes this
		// indexing throw.
		this.dock_item = this.dockPrefab[_dockIndex];
		
		this.dock_item.active = true;
		
		Simulation._mode_preview = true; // prevents camera depth change
		
		Simulation._camera_inner.depth = 0; // prevents rendering, looks like bug in mergeMemories
		
		// The current camera index is saved so it can be restored after the two-second preview
		// through camera 8.
		int prev_index = Simulation._cameraIndex;
		
		Cameras.SelectCamera(8);
		
		// CameraPreview calls this cruise dock two seconds
		(Simulation._camera.GetComponent(typeof(CameraPreview)) as CameraPreview).StartCoroutine_Auto((Simulation._camera.GetComponent(typeof(CameraPreview)) as CameraPreview).showCruiseShip(_dockIndex, this.dock_item));
		
		yield return new WaitForSeconds(2f);
		
		// Back to normal and show message
		Simulation._cameraIndex = prev_index;
		
		Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.Show_Immediate(StartGame.str_MissionObjective1));
		
		yield return new WaitForSeconds(2f);
		
		AudioSource.PlayClipAtPoint(this.shipHorn, Simulation._camera.transform.position);
	}

	/// <summary>
	/// Type 0 covers timeout and damage, 2 means attempts are spent, and 3 means docking mode. Each
	/// marks the mission not completed, only 2 also lowers reputation and shows a popup, and any
	/// other value only shows the help message.
	/// </summary>
	public virtual void missionFailed(int type)
	{
		Simulation.Functions_inst.Message_Help("g", StartGame.str_tutorial_G);
		
		// Timeout? update missions, dockings and money.
		if (type == 0)
		{
			Simulation.Functions_inst.updateCompletedMissions(false);
		}
		else
		{
			// All attemtps spent... Reputation drops
			if (type == 2)
			{
				Simulation.Functions_inst.updateCompletedMissions(false);
				
				// The loss is -20 to -13 because the upper bound is excluded.
				int reputationLoss = UnityEngine.Random.Range(-20, -12);
				
				Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.playerReputation(reputationLoss));
				
				Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.Show_Immediate(StartGame.str_nomoreAttempts));
			}
			else
			{
				// Passed DockingArea
				if (type == 3)
				{
					Simulation.Functions_inst.updateCompletedMissions(false);
				}
			}
		}
	}

	/// <summary>
	/// Hides each dock, switches the radar off, restores the normal camera through disableStuff,
	/// and then has Functions_inst disable the mission object.
	/// </summary>
	public virtual void Wrap_Up()
	{
		{
			int dockCount = this.dockPrefab.Length;
			
			for (int i = 0; i < dockCount; i++)
			{
				this.dockPrefab[i].active = false;
			}
		}
		
		Simulation._b_radar = 0;
		
		Simulation._radar.active = false;
		
		this.disableStuff();
		
		Simulation.Functions_inst.disableMissionObject();
	}

	/// <summary>
	/// Undoes the aiming setup and clears the preview flag from showCameraPreview. Wrap_Up also
	/// calls it when not aiming.
	/// </summary>
	public virtual void disableStuff()
	{
		Simulation._mode_cruise = false;
		
		Simulation._mode_preview = false;
		
		Cameras.SelectCamera(3);
		
		(Simulation._camera.GetComponent(typeof(Collider)) as Collider).isTrigger = false;
		
		if (Simulation._boat_type == 1)
		{
			// Sail_A
			this.sailFRONT.active = true;
		}
	}
	
	/// <summary>
	/// i grows by deltaTime / timer, so a timer of 3 ends after about 3 seconds. alpha is the
	/// lerped value halved: Fade.Out goes from 0.5 to 0.
	/// </summary>
	public virtual IEnumerator FadeOnGUIAlpha(float timer, Fade fadeType)
	{
		float start = fadeType == Fade.In ? 0f : 1f;
		
		float end = fadeType == Fade.In ? 1f : 0f;
		
		float i = 0;
		
		float step = 1 / timer;
		
		while (i < 1)
		{
			// Must be slower
			i += step * Time.deltaTime;
			
			// start to end half
			this.alpha = Mathf.Lerp(start, end, i) * 0.5f;
			
			// The int cast truncates each step. At 60 fps the step is 130 × 0.0167 ≈ 2.17, so
			// scrolly rises by 2 per frame.
			this.scrolly = (int)(this.scrolly + 130 * Time.deltaTime);
			
			yield return null;
		}
		
		// Clearing success hides the panel in OnGUI, and the text fields are reset for the next
		// success.
		this.success = false;
		
		this.scrolly = 0;
		
		this.pointsStr = "";
	}
	public virtual void Main()
	{
	}
}
