using UnityEngine;

/// <summary>
/// Camera 1, "On Board": stands at the boat's "BoatCameraSpawn" point and looks at the skipper at
/// the helm.
/// </summary>
[System.Serializable]
public class CameraSkipper : MonoBehaviour
{
	public float lookHeight = 1.5f;

	public void LateUpdate()
	{
		if (Simulation._boatCameraSpawn == null || Simulation._skipper == null)
			return;
		transform.position = Simulation._boatCameraSpawn.position;
		transform.LookAt(Simulation._skipper.transform.position + Vector3.up * lookHeight);
	}
}
