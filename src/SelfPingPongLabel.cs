/*
 * Every frame, the object bobs between world heights start_y and start_y+distance_units. It also
 * turns toward the simulation camera, with pitch fixed at 90 and roll at 0 so that only its yaw
 * follows the camera.
 */
using UnityEngine;

[System.Serializable]
public class SelfPingPongLabel : MonoBehaviour {
	
	public int start_y = 20;
	public float distance_units = 2;
	
	private Transform tr;
	
//=============================================
	public virtual void OnEnable () {
		tr = transform;
		
	}
	
//=============================================
	public virtual void Update () {

		// Time.time*2 makes each sweep take distance_units/2 seconds, so the defaults move from 20
		// to 22 in 1 s and back in 1 s.
		float y = start_y + Mathf.PingPong(Time.time * 2, distance_units);
		Vector3 position = tr.position;
		position.y = y;
		tr.position = position;
		
		tr.LookAt(Simulation._camera.transform, Vector3.up);
		Vector3 angles = tr.eulerAngles;
		angles.x = 90;		// point it upwards
		tr.eulerAngles = angles;
		angles = tr.eulerAngles;
		angles.z = 0;
		tr.eulerAngles = angles;
		
	}
	
//=============================================	
	public virtual void Main () {
	}
}
