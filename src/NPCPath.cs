/*
 * Spawns a randomly chosen NPC boat under this object when the player's boat enters its trigger,
 * then moves this object along the waypoints so the boat follows. A spawn happens only if none of
 * the listed Simulation mode flags is set and the player is at least colliderRadius away. When the
 * player leaves, or preview or pirate mode starts, movement stops and savePosition snaps this
 * object to a waypoint. The boat is then destroyed, and the next spawn resumes from that waypoint.
 */
using System;
using UnityEngine;

[Serializable]
public class NPCPath : MonoBehaviour
{
	public Transform[] waypoints;

	public float waypointRadius = 3f;

	public float damping = 0.6f;

	public bool loop;

	public float speed = 1.2f;

	public bool faceHeading = true;

	public int colliderRadius = 380;

	public int waypointPosition;

	private GameObject boatPrefab;

	private Vector3 currentHeading;

	private Vector3 targetHeading;

	private int targetwaypoint;

	public virtual void OnTriggerEnter(Collider hit)
	{
		if (hit.gameObject.layer == LayerMask.NameToLayer("MyBoat"))
		{
			// The distance test lets a spawn happen only while the player is still far from this
			// object.
			if (!Simulation._mode_rescue && !Simulation._mode_storm && !Simulation._mode_dive && !Simulation._mode_preview && !Simulation._mode_photo && !Simulation._mode_pirate && Vector3.Distance(Simulation._boat.transform.position, transform.position) >= colliderRadius)
			{
				int npcIndex = UnityEngine.Random.Range(0, UnityScript.Lang.Extensions.get_length(Simulation._npcPrefabs));
				boatPrefab = Instantiate(Resources.Load("NPCBoats/" + Simulation._npcPrefabs[npcIndex]), transform.position, transform.rotation) as GameObject;
				// The prefab index modulo 9 picks the skipper texture, so prefab 11 uses skipper
				// 2.
				setNPCBoat(boatPrefab, npcIndex % 9);
				StartCoroutine("moveNPCBoat", (float)0);
			}
		}
	}

	public virtual void OnTriggerExit(Collider hit)
	{
		if (hit.gameObject.layer != LayerMask.NameToLayer("MyBoat"))
		{
		}
		else
		{
			// Stopping the coroutine first keeps it from moving this object or using boatPrefab
			// after the boat is destroyed.
			StopAllCoroutines();
			savePosition();
			Destroy(boatPrefab);
			boatPrefab = null;
		}
	}

	public virtual System.Collections.IEnumerator moveNPCBoat(float waittime)
	{
		Transform tr = transform;
		currentHeading = tr.forward;
		// savePosition never stores the last index, so a saved waypointPosition plus one stays
		// inside the array.
		targetwaypoint = waypointPosition + 1;
		while (true)
		{
			if (Simulation._mode_preview || Simulation._mode_pirate)
			{
				break;
			}
			// The object moves along the current heading at speed units per second, whatever the
			// heading's length.
			transform.position = transform.position + currentHeading.normalized * Time.smoothDeltaTime * speed;
			if (faceHeading)
			{
				transform.LookAt(transform.position + currentHeading);
			}
			targetHeading = waypoints[targetwaypoint].position - transform.position;
			// The heading turns gradually toward the target: with damping 0.6 at 60 frames per
			// second, it moves about 1% of the way each frame.
			currentHeading = Vector3.Lerp(currentHeading, targetHeading, damping * Time.deltaTime);
			if (Vector3.Distance(transform.position, waypoints[targetwaypoint].position) < waypointRadius)
			{
				targetwaypoint++;
				if (targetwaypoint >= waypoints.Length)
				{
					targetwaypoint = 0;
					if (!loop)
					{
						stopNPCBoat(boatPrefab);
						break;
					}
				}
			}
			yield return null;
		}
		savePosition();
		if (Simulation._mode_preview || Simulation._mode_pirate)
		{
			GetComponent<NPCPath>().enabled = false;
			Destroy(boatPrefab);
			boatPrefab = null;
		}
	}

	public virtual void savePosition()
	{
		gameObject.collider.enabled = false;
		// Resetting to 0 when the target is the last waypoint keeps the next target index in
		// range.
		if (targetwaypoint == waypoints.Length - 1)
		{
			waypointPosition = 0;
		}
		else
		{
			waypointPosition = targetwaypoint;
		}
		transform.position = waypoints[waypointPosition].position;
		gameObject.collider.enabled = true;
	}

	public virtual void setNPCBoat(GameObject _npcboat, int skipper)
	{
		// Parenting makes the boat follow this object as the coroutine moves it.
		_npcboat.transform.parent = transform;
		_npcboat.rigidbody.useGravity = false;
		_npcboat.rigidbody.mass = 10f;
		_npcboat.rigidbody.drag = 0f;
		_npcboat.rigidbody.interpolation = RigidbodyInterpolation.None;
		Transform label = _npcboat.transform.Find("Label");
		if (label != null)
		{
			Texture2D skipperTexture = Resources.Load("skippers/A" + Simulation._npcSkippers[skipper]) as Texture2D;
			label.gameObject.renderer.material.SetTexture("_MainTex", skipperTexture);
		}
		_npcboat.GetComponent<BobbingBoat>().enabled = false;
		_npcboat.GetComponent<BoyancyNPC>().enabled = true;
		_npcboat.GetComponent<AudioSource>().Play();
		_npcboat.GetComponentInChildren<ParticleEmitter>().emit = true;
	}

	public virtual void stopNPCBoat(GameObject _npcboat)
	{
		_npcboat.GetComponent<AudioSource>().Stop();
		_npcboat.GetComponentInChildren<ParticleEmitter>().emit = false;
		Transform frontSail = _npcboat.transform.Find("FrontSail");
		if (frontSail != null)
		{
			frontSail.renderer.enabled = false;
			_npcboat.transform.Find("MainSail/BackSail").renderer.enabled = false;
		}
	}

	public virtual void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		// Lines join consecutive waypoints only, with no closing segment even when loop is set.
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
