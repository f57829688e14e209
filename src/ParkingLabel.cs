/*
 * Moves this label up and down while its port is the current destination, and turns it toward the
 * camera every frame. It reads the port number once on enable from the PortSensor sibling under
 * the same parent. The turn keeps only the yaw from LookAt, since x is forced to 90 and z to 0.
 */
using UnityEngine;

[System.Serializable]
public class ParkingLabel : MonoBehaviour {
	public	int start_y; 
	public	float distance_units; 
	public	int portNum; 
	private	Transform tr;

	public ParkingLabel() {
		start_y = 20;
		distance_units = 2.0f;
	}

	public void OnEnable () {
		tr = transform;
		
		GameObject port = transform.parent.Find("PortSensor").gameObject;
		portNum = port.GetComponent<PortSensor>().portNo;
	}
	
	public void Update () {
	
		if (Simulation._destination_port==portNum){
			// PingPong of Time.time*2 over distance_units keeps y between start_y and
			// start_y+distance_units, which is 20 to 22 with the constructor defaults.
			float newY = start_y + Mathf.PingPong(Time.time*2, distance_units);
			Vector3 parkingPos = tr.position; 
			
			parkingPos.y = newY;
			tr.position = parkingPos;
		}
		
		tr.LookAt(Simulation._camera.transform, Vector3.up);
		
		int xAngle = 90;
		Vector3 temp = tr.eulerAngles;
		temp.x = xAngle;
		tr.eulerAngles = temp;
		
		int zAngle = 0;
		temp = tr.eulerAngles;
		temp.z = zAngle;
		tr.eulerAngles = temp;
	}
}
