using UnityEngine;

/// <summary>
/// Camera 3, "Orbit", the default view: circles the boat at a distance. Dragging with the left mouse
/// button turns it around the boat and the scroll wheel zooms; it starts from wherever the camera
/// stands when enabled.
/// </summary>
[System.Serializable]
public class CameraOrbit : MonoBehaviour
{
	public float speed = 4f;
	public float zoomSpeed = 20f;
	public float minDistance = 12f;
	public float maxDistance = 80f;
	float yaw;
	float pitch;
	float distance = 30f;

	public void OnEnable()
	{
		if (Simulation._boat == null)
			return;
		Vector3 offset = transform.position - Simulation._boat.transform.position;
		if (offset.sqrMagnitude < 1f)
			return;
		Vector3 angles = Quaternion.LookRotation(-offset).eulerAngles;
		yaw = angles.y;
		pitch = angles.x > 180f ? angles.x - 360f : angles.x;
		distance = Mathf.Clamp(offset.magnitude, minDistance, maxDistance);
	}

	public void LateUpdate()
	{
		if (Simulation._boat == null)
			return;
		if (Input.GetMouseButton(0))
		{
			yaw += Input.GetAxis("Mouse X") * speed;
			pitch = Mathf.Clamp(pitch - Input.GetAxis("Mouse Y") * speed, 2f, 60f);
		}
		distance = Mathf.Clamp(distance - Input.GetAxis("Mouse ScrollWheel") * zoomSpeed, minDistance, maxDistance);
		Vector3 center = Simulation._boat.transform.position;
		transform.position = center + Quaternion.Euler(pitch, yaw, 0) * new Vector3(0, 0, -distance);
		transform.LookAt(center);
	}
}
