/*
 * Turns player input into sail and speed changes each frame: buttons lower or raise the sails,
 * wind the main sail winch between 0 and 18.6, or brake the target speed. A damage value of zero
 * or more skips all input and sets anchoring. The winch position is a static field and is turned
 * into Navigate's sail adjustment, so other scripts read the same value.
 */
using System;
using UnityEngine;

[Serializable]
public class WinchHandler : MonoBehaviour
{
	[System.NonSerialized]
	public static float winchIndicator; //shared among sail wheel game object scripts (http://docs.unity3d.com/Documentation/ScriptReference/index.Variables.html)
	private float min_speed;
	private bool anchoring;
	
	public void OnEnable() {
		winchIndicator = 0;
		anchoring = false;
		if (Simulation._boat != null){
			// Reverse limit is half the boat's max speed, negated; a max of 14 gives -7, the same
			// as the fallback.
			min_speed = (-1) * (Simulation._boat.GetComponent(typeof(MoveBoat)) as MoveBoat).b_MaxSpeed / 2;
		} else {
		    min_speed = -7;
		}
	}
	
	public void Update() {	
		if(Simulation._player_damage >= 0) {  //stop engine if boat damaged
				anchoring = true;
		} else {
			// While anchoring, target speed is forced to zero every frame until Neutral Speed is
			// pressed while stopped.
			if(anchoring) {
				Simulation._target_speed = 0;
			}
			
			if (Input.GetButtonDown("Neutral Speed")) {  // bring sails down
				if(Simulation._target_speed != 0) {      // if moving
					Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.bringSailsDown());
					Simulation.Functions_inst.Message_Help_Always(StartGame.str_tutorial_AlwaysG);
					anchoring = true;
				} else {									// if not moving
					Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.bringSailsUp());
					anchoring = false;
				}
			} else if(Input.GetButton("Loosen Sails") && winchIndicator > 0) {  //loosen sail
				mainsail_loose();
			} else if(Input.GetButton("Firm Sails") && winchIndicator < 18.6f) { //firm sail
				mainsail_firm();
			} else if(Input.GetButton("Break (Sailboats)") && !anchoring) {  //break
				Simulation._target_speed -= 5 * Time.deltaTime;
				Simulation._target_speed = Mathf.Clamp(Simulation._target_speed, min_speed, 100);
			} else if (this.audio.isPlaying) {
			 	this.audio.Stop();
			}
		}
	}

	//lower sail
	public void mainsail_loose() {
		this.transform.Rotate(0, 350 * Time.deltaTime, 0);
		winchIndicator -= (4 * Time.deltaTime);
		Navigate._new_sails_turn = Navigate._new_sails_turn - Navigate._sails_turn_direction * 4 * Time.deltaTime; //simulation private variable adjusting
		// Rounds the winch into steps of three; 18.6 gives 6.
		Navigate._adjust_sail = (int)Mathf.Round(winchIndicator / 3);
		if (! this.audio.isPlaying) {
			this.audio.Play();
		}
	}
	
	//firm sail
	public void mainsail_firm() {
		this.transform.Rotate(0, -350 * Time.deltaTime, 0);
		winchIndicator += (4 * Time.deltaTime);
		Navigate._new_sails_turn = Navigate._new_sails_turn + Navigate._sails_turn_direction * 4 * Time.deltaTime;
		Navigate._adjust_sail = (int)Mathf.Round(winchIndicator / 3);
		if (! this.audio.isPlaying) {
			this.audio.Play();
		}
	}
}
