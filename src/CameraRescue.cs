using UnityEngine;

/// <summary>
/// Camera 6, the rescue and cruise missions' aim: at the bow, looking ahead and turned with the
/// mouse, so lifelines and rings fly along its forward axis.
/// </summary>
[System.Serializable]
public class CameraRescue : MonoBehaviour
{
	public Vector3 bowOffset = new Vector3(0, 3f, 4f);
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
		if (Simulation._boat == null)
			return;
		yaw = Mathf.Clamp(yaw + Input.GetAxis("Mouse X") * speed, -80f, 80f);
		pitch = Mathf.Clamp(pitch - Input.GetAxis("Mouse Y") * speed, -20f, 30f);
		transform.position = Simulation._boat.transform.TransformPoint(bowOffset);
		transform.rotation = Simulation._boat.transform.rotation * Quaternion.Euler(pitch, yaw, 0);
	}
}
