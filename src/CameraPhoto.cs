using UnityEngine;

/// <summary>
/// Camera 5, the photo mission's viewfinder: stands on board at the boat's camera point and turns
/// with the mouse, so Mission0 shoots along its forward axis.
/// </summary>
[System.Serializable]
public class CameraPhoto : MonoBehaviour
{
	public float speed = 3f;
	float yaw;
	float pitch;

	public void OnEnable()
	{
		yaw = 0;
		pitch = 0;
	}

	public void LateUpdate()
	{
		if (Simulation._boatCameraSpawn == null)
			return;
		yaw += Input.GetAxis("Mouse X") * speed;
		pitch = Mathf.Clamp(pitch - Input.GetAxis("Mouse Y") * speed, -30f, 40f);
		transform.position = Simulation._boatCameraSpawn.position;
		transform.rotation = Simulation._boat.transform.rotation * Quaternion.Euler(pitch, yaw, 0);
	}
}
