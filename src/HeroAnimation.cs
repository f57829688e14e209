/*
 * Plays the hero's animations from horizontal input, using stand and drive clip names taken from
 * the boat's MoveBoat component in Start. Update poses two additive head-turn clips from the
 * input, crossfades to the crash clip while the HUD's collide flag is set, and otherwise switches
 * between the drive and stand clips.
 */
using UnityEngine;

[System.Serializable]
public class HeroAnimation : MonoBehaviour {
	
	float lean;
	UnityEngine.AnimationState leanLeft;
	UnityEngine.AnimationState leanRight;
	
	string stand_anim;
	string drive_anim;
	bool collided;
	
	public void Start()
	{
			
		stand_anim = Simulation._boat.GetComponent<MoveBoat>().heroAnimStand;
		drive_anim = Simulation._boat.GetComponent<MoveBoat>().heroAnimDrive;
		collided = 	Simulation.HUDTop_inst.collideOn;
		if((object)collided == null) Debug.Log("Collided not found");
		animation["Crash"].layer = 1;
		leanLeft = animation["turnheadL"];
		leanRight = animation["turnheadR"];
		// The high layer and additive blending let the head turn add on top of the drive or stand
		// clip.
		leanLeft.layer = 20;
		leanRight.layer = 20;
		leanLeft.blendMode  = UnityEngine.AnimationBlendMode.Additive;
		leanRight.blendMode  = UnityEngine.AnimationBlendMode.Additive;
		leanRight.enabled = true;
		leanLeft.enabled = true;
		leanRight.weight = 1;
		leanLeft.weight = 1;
		
	}

	public void Update()
	{
		float turnInput =  Input.GetAxis("Horizontal");
		if(Simulation.HUDTop_inst.collideOn) animation.CrossFade("Crash");
		// Input scrubs the clips instead of playing them; at 0.5 the right clip sits halfway, and
		// the left gets -0.5.
		leanLeft.normalizedTime = -turnInput;
		leanRight.normalizedTime = turnInput;
	
		
		if(turnInput > 0) 
		{
			animation[drive_anim].speed = 1;
			animation.CrossFade(drive_anim);
		}
		else
			if(turnInput < 0) 
		{	
				// A speed of -1 plays the same drive clip backwards for left turns.
				animation[drive_anim].speed = -1;
				animation.CrossFade(drive_anim);
		}
			else 
		{		animation.CrossFade(stand_anim);
		}
	}
}
