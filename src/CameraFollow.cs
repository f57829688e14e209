using UnityEngine;

/// <summary>
/// Camera 2, "Action": chases the boat from close behind and a little above, easing after it so
/// turns and waves show.
/// </summary>
[System.Serializable]
public class CameraFollow : MonoBehaviour
{
	public float distance = 14f;
	public float height = 3f;
	public float damping = 3f;

	public void LateUpdate()
	{
		if (Simulation._boat == null)
			return;
		Transform boat = Simulation._boat.transform;
		Vector3 wanted = boat.TransformPoint(0, height, -distance);
		transform.position = Vector3.Lerp(transform.position, wanted, Mathf.Clamp01(damping * Time.deltaTime));
		transform.LookAt(boat.position);
	}
}
