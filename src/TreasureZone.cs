/*
 * A treasure marker that sets the dive flag while a Boat-tagged collider is inside its trigger.
 * Each frame it bobs its TreasureLabel child and turns to face the camera about the vertical axis
 * only. It cancels the treasure hunt once player damage is zero or more, clearing the radar, dive
 * and treasure state and destroying itself.
 */
using UnityEngine;

[System.Serializable]
public class TreasureZone : MonoBehaviour {
	public int start_y = 20;
	public float distance_units = 2f;
	
	Transform tr;
	
	public void OnEnable() {
		// Needs a direct child named TreasureLabel.
		tr = transform.Find("TreasureLabel").transform;
	}
	
	public void OnTriggerEnter(Collider hit) {
		if(hit.gameObject.tag == "Boat") {
			Simulation._b_dive = 1;
			Simulation._ding_snd.GetComponent<AudioSource>().Play();
			Simulation.Functions_inst.Message_Help("n", StartGame.str_tutorial_N);
		}
	}
	
	public void OnTriggerExit(Collider hit) {
		if(hit.gameObject.tag == "Boat") {
			Simulation._b_dive = 0;
		}
	}
	
	public void Update () {
		// With start_y 20 and distance_units 2, PingPong on Time.time*2 moves the label from 20 up
		// to 22 and back every two seconds.
		float newY = start_y + Mathf.PingPong(Time.time*2, distance_units);
		Vector3 temp_pos = tr.position;
		temp_pos.y = newY;
		tr.position = temp_pos;
		transform.LookAt(Simulation._camera.transform, Vector3.up);
		Vector3 v = transform.eulerAngles;
		v.x = 0;
		transform.eulerAngles = v;
		v = transform.eulerAngles;
		v.z = 0;
		transform.eulerAngles = v;
		
		if(Simulation._player_damage >= 0) {
			cancelTreasure();
		}
	}
	
	public void destroyMe() {
		Simulation._treasurePosition = Vector3.zero;
		UnityEngine.Object.Destroy(gameObject);
	}
	
	public void cancelTreasure() {
		Simulation._b_radar = 0;
		Simulation._b_dive = 0;
		
		Simulation._radar.active = false;
		
		Simulation._mode_treasure = false;
		
		Simulation.HUDTop_inst.closeHUD(2, 2, 2, 2, 2, 2, 2, 2, 2);
		
		Simulation._treasurePosition = Vector3.zero;
		
		UnityEngine.Object.Destroy(gameObject);
	}
}
