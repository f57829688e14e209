using UnityEngine;

/// <summary>
/// Walks a tourist along its waypoints, round and round, facing the way it goes. PortSensor enables
/// it for tourists placed on a "spawn4" spot; with no waypoints the tourist stands still.
/// </summary>
[System.Serializable]
public class HumanPath : MonoBehaviour
{
	public Transform[] waypoints;
	public float speed = 1.2f;
	int next;

	public void Update()
	{
		if (waypoints == null || waypoints.Length == 0)
			return;
		Vector3 target = waypoints[next].position;
		transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
		Vector3 heading = target - transform.position;
		heading.y = 0;
		if (heading.sqrMagnitude > 0.0001f)
			transform.rotation = Quaternion.LookRotation(heading);
		else
			next = (next + 1) % waypoints.Length;
	}
}
