/*
 * Steers a fish along its waypoints, bending its heading toward the current target and moving to
 * the next waypoint once inside waypointRadius. Every 300th frame it measures the distance to the
 * simulation camera. Past visibleDistance it despawns the fish and decrements RandomFish's shared
 * fishCount. Otherwise the fish moves only when near and on screen. Objects tagged MissionItem
 * skip the distance check and always move.
 */
using System;
using UnityEngine;

[Serializable]
public class FishPath : MonoBehaviour
{
	private Transform cameraPos;

	public Transform[] waypoints;

	public float waypointRadius = 3f;

	public float damping = 0.6f;

	public bool loop;

	public float speed = 1.2f;

	public bool faceHeading = true;

	public Renderer fish_renderer;

	private Vector3 currentHeading;

	private Vector3 targetHeading;

	private int targetwaypoint;

	private Transform xform;

	private float visibleDistance;

	private float movingDistance;

	private float dist;

	public FishPath()
	{
		waypointRadius = 3f;
		damping = 0.6f;
		speed = 1.2f;
		faceHeading = true;
		visibleDistance = 150f;
		movingDistance = 80f;
	}
	
	public virtual void Start()
	{
		cameraPos = Simulation._camera.transform;
		if (cameraPos == null)
		{
			Debug.Log("FishPath: Camera not found");
		}
		xform = transform;
		currentHeading = xform.forward;
		if (waypoints.Length <= 0)
		{
			Debug.Log("No waypoints on " + name);
			enabled = false;
		}
		targetwaypoint = 0;
		// Because dist starts at 0, the fish moves until the first 300-frame check; between checks
		// the stored value is reused.
		dist = 0f;
	}
	
	public virtual void Update()
	{
		if (Time.frameCount % 300 == 0)
		{
			if (tag == "MissionItem")
			{
				return;
			}
			dist = Vector3.Distance(xform.position, cameraPos.position);
			if (dist > visibleDistance)
			{
				RandomFish.fishCount--;
				UnityEngine.Object.Destroy(transform.parent.gameObject);
				UnityEngine.Object.Destroy(gameObject);
				UnityEngine.Object.Destroy(this);
			}
		}
		if ((dist <= movingDistance && fish_renderer.isVisible) || tag == "MissionItem")
		{
			xform.position += currentHeading.normalized * Time.deltaTime * speed;
			if (faceHeading)
			{
				xform.LookAt(xform.position + currentHeading);
			}
			targetHeading = waypoints[targetwaypoint].position - xform.position;
			// Damping times deltaTime sets how much of the gap to the target heading is closed
			// each frame; e.g. 0.6 at 60 fps closes about 1%.
			currentHeading = Vector3.Lerp(currentHeading, targetHeading, damping * Time.deltaTime);
			if (!(Vector3.Distance(xform.position, waypoints[targetwaypoint].position) >= waypointRadius))
			{
				targetwaypoint++;
				if (targetwaypoint >= waypoints.Length)
				{
					// Wrapping to 0 restarts the path; without loop the script stops updating.
					targetwaypoint = 0;
					if (!loop)
					{
						enabled = false;
					}
				}
			}
		}
	}
	
	public virtual void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		for (int i = 0; i < waypoints.Length; i++)
		{
			Vector3 position = waypoints[i].position;
			if (i > 0)
			{
				Vector3 previousPosition = waypoints[i - 1].position;
				Gizmos.DrawLine(previousPosition, position);
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
