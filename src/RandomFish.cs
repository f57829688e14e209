/*
 * Periodically spawns random fish prefabs ahead of the boat while sailing outside dive mode and
 * missions. A downward raycast from above the spawn point measures depth, which decides whether
 * and how deep each fish is placed. Every spawn is counted in the static fishCount and listed in
 * fishInstantiated, so FishPath and removeFishes can track them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RandomFish : MonoBehaviour
{
	public Transform[] fishPrefab;

	public float frequent = 20f;

	public float visibleDistance = 80f;

	[NonSerialized]
	public static int fishCount;

	[NonSerialized]
	public static List<GameObject> fishInstantiated;

	public RandomFish()
	{
		frequent = 20f;
		visibleDistance = 80f;
	}
	
	public virtual void OnEnable()
	{
		fishCount = 0;
		fishInstantiated = new List<GameObject>();
		StartCoroutine("CreateFish", frequent);
	}
	
	public virtual void OnDisable()
	{
		StopAllCoroutines();
	}
	
	public virtual IEnumerator CreateFish(float waitTime)
	{
		while (true)
		{
			yield return new WaitForSeconds(waitTime);
			// fishCount <= 6 allows up to seven fish at once.
			if (!Simulation._mode_dive && Simulation._mode_sailing && Simulation._missionId == -1 && fishCount <= 6)
			{
				int fishIndex = UnityEngine.Random.Range(0, fishPrefab.Length);
				int xOffset = UnityEngine.Random.Range(-80, 80);
				Vector3 _pos = Simulation._boat.transform.TransformPoint(Vector3.forward * visibleDistance);
				_pos.x += xOffset;
				_pos.y = 20f;
				RaycastHit hit = default(RaycastHit);
				Physics.Raycast(_pos, -Vector3.up, out hit, 110f);
				// _height is the negated hit distance from y 20, and is 0 when the ray hits
				// nothing within 110.
				float _height = 0f - hit.distance;
				if ((!(_height >= -3f) && _height > -90f) || _height == 0f)
				{
					if (fishPrefab[fishIndex].name == "Dolphin")
					{
						if (_height <= -30f)
						{
							// Dolphins spawn just below the surface, and only where the ray
							// distance is at least 30.
							_pos.y = -3f;
							Transform fish = UnityEngine.Object.Instantiate(fishPrefab[fishIndex], _pos, Quaternion.identity) as Transform;
							fishInstantiated.Add(fish.gameObject);
							fishCount++;
						}
					}
					else
					{
						if (_height == 0f || _height < -35f)
						{
							_height = UnityEngine.Random.Range(-15, -30);
						}
						_pos.y = UnityEngine.Random.Range(-3f, _height);
						Transform fish = UnityEngine.Object.Instantiate(fishPrefab[fishIndex], _pos, Quaternion.identity) as Transform;
						fishInstantiated.Add(fish.gameObject);
						fishCount++;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Destroys every spawned fish still alive and nulls its slot; the list keeps its length.
	/// </summary>
	public static void removeFishes()
	{
		for (int i = 0; i < fishInstantiated.Count; i++)
		{
			if (!(fishInstantiated[i] == null))
			{
				UnityEngine.Object.Destroy(fishInstantiated[i]);
				fishInstantiated[i] = null;
			}
		}
	}
	
	public virtual void Main()
	{
	}
}
