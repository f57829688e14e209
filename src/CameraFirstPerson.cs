using UnityEngine;

/// <summary>
/// Camera 0, "First Person": the skipper's eyes, at the hero spawn point of the player's boat and
/// looking the way the boat heads.
/// </summary>
[System.Serializable]
public class CameraFirstPerson : MonoBehaviour
{
	public float eyeHeight = 1.7f;

	public void LateUpdate()
	{
		if (Simulation._boat == null || Simulation._hero_spawn_point == null)
			return;
		transform.position = Simulation._hero_spawn_point.position + Vector3.up * eyeHeight;
		transform.rotation = Simulation._boat.transform.rotation;
	}
}
