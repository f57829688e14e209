using UnityEngine;

/// <summary>
/// Camera 4, the port view: stays at the dock's camera position (Simulation._selectedCameraPos)
/// where ParkingZone and BID_Passenger put it, and keeps the moored boat in view.
/// </summary>
[System.Serializable]
public class CameraDock : MonoBehaviour
{
	public void LateUpdate()
	{
		if (Simulation._selectedCameraPos != null)
			transform.position = Simulation._selectedCameraPos.transform.position;
		if (Simulation._boat != null)
			transform.LookAt(Simulation._boat.transform.position);
	}
}
