/*
 * Teleports the player's boat to the closest shipyard spawn and repairs it. Physics is paused
 * during the move and the camera is placed behind the boat. After two seconds a reputation penalty
 * is applied, physics and damage are restored, the screen fades, and a checkpoint check runs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PortServiceAreaController : MonoBehaviour {
	public Transform[] shippyard_spawn;
	public AudioClip serviceSound;
	
	
	Transform nearestYard;
	//=======================================================
	public virtual IEnumerator GoNearestYard() {
		//prevent Q from popping up a menu system
		Simulation.Functions_inst.teleportingTasks();
		// This is a linear search that starts from element 0, so shippyard_spawn must not be
		// empty.
		float dist = Vector3.Distance(Simulation._boat.transform.position, shippyard_spawn[0].position);    
		nearestYard = shippyard_spawn[0];
		for (int i=1; i<shippyard_spawn.Length; i++) {
			float tempDist = Vector3.Distance(Simulation._boat.transform.position, shippyard_spawn[i].position);
			if (tempDist < dist) {
				dist = tempDist;
				nearestYard = shippyard_spawn[i];
			}
		}
		//for smoothness
		Simulation._boat.rigidbody.isKinematic = true;
		Simulation._camera.rigidbody.isKinematic=true;
		Simulation._boat.rigidbody.useGravity = false;		

		//keep y coord as 0
		float yPos =0;
		Vector3 v3p = nearestYard.position;
		v3p.y = yPos;
		// The write goes back to the yard's own transform, so that spawn point stays at height 0
		// for later uses.
		nearestYard.position = v3p;
		
		Simulation._boat.transform.position = nearestYard.position;
		Simulation._boat.transform.rotation = nearestYard.rotation;
		
		if(Simulation._boat_type ==1) { //bring sails down, prevents boat from going crazy
			Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.bringSailsDown());
			Simulation.Functions_inst.setControls();
        }

		//camera position... helps the player realize boat moved when camera lags behind
		Simulation._camera.transform.position = Simulation._boat.transform.TransformPoint(0, 4, -30);
		Simulation._camera.transform.LookAt(Simulation._boat.transform.position);
		Simulation.Functions_inst.PlayAudioClip(serviceSound,Vector3.zero , 0.3f); //teleportation sound
		yield return new WaitForSeconds(2); //wait camera in position
		Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.playerReputation(Random.Range(-30,-50)));
		
		Simulation._boat.rigidbody.isKinematic = false; //back to normal
		Simulation._camera.rigidbody.isKinematic = false;
		Simulation._boat.rigidbody.useGravity = true;
		// Damage is set to the value Functions.WholeBoat, which repairs the boat after the
		// penalty.
		Simulation._player_damage =Functions.WholeBoat;
		Simulation.Fader_inst.StartCoroutine_Auto(Simulation.Fader_inst.FadeOutStart());
		yield return new WaitForSeconds(2);
		Simulation.HUDTop_inst.StartCoroutine_Auto(Simulation.HUDTop_inst.checkpointCheck_Force());
	}
	

}
