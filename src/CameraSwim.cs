using UnityEngine;

/// <summary>
/// Camera 9, the dive: swims after the diver (target, set by Dive to the swim group) from behind and
/// a little above, easing after its turns.
/// </summary>
[System.Serializable]
public class CameraSwim : MonoBehaviour
{
	[System.NonSerialized]
	public static Transform target;
	public float distance = 5f;
	public float height = 1.5f;
	public float damping = 4f;

	public void LateUpdate()
	{
		if (target == null)
			return;
		Vector3 wanted = target.TransformPoint(0, height, -distance);
		transform.position = Vector3.Lerp(transform.position, wanted, Mathf.Clamp01(damping * Time.deltaTime));
		transform.LookAt(target.position);
	}
}
