using UnityEngine;

/// <summary>
/// Camera 7: follows a person from behind and above, by default the skipper.
/// </summary>
[System.Serializable]
public class CameraFollowCharacter : MonoBehaviour
{
	public Transform target;
	public float distance = 6f;
	public float height = 2.5f;

	public void LateUpdate()
	{
		Transform character = target != null ? target : (Simulation._skipper != null ? Simulation._skipper.transform : null);
		if (character == null)
			return;
		transform.position = character.TransformPoint(0, height, -distance);
		transform.LookAt(character.position + Vector3.up * height * 0.5f);
	}
}
