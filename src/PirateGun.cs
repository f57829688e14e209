/*
 * Aims this gun at the player boat during a pirate chase, except during the preview, keeping only
 * the yaw. It plays the firing sound at a random frame interval chosen on enable.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class PirateGun : MonoBehaviour {

	private	Transform tr;
	public	int interval;

	public void OnEnable () {
		tr = transform;
		interval = Random.Range(180,380);
		audio.Stop();
	}
	
	public void Update () {

	if(Simulation._boat==null)
		return;

	if(Simulation._mode_pirate && !Simulation._mode_preview){

		//FIRING SOUND
		if(Time.frameCount%interval == 0) {
			audio.Play();
		}
		
		//LOOK AT BOAT
		tr.LookAt(Simulation._boat.transform, Vector3.up);
		Vector3 temp = tr.eulerAngles;
		temp.x = -90;
		tr.eulerAngles = temp;
		
		temp = tr.eulerAngles;
		temp.z = 0;
		tr.eulerAngles = temp;
	}
}
}
