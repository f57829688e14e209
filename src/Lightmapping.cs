/*
 * Swaps lightmaps by zone at night. A looping coroutine polls every waitTime seconds and moves the
 * spawners to another layer in port mode. Outside hours 5 to 18 it picks the spawner nearest the
 * boat and loads that zone's far and near lightmaps, and in daytime it clears them. slots, read at
 * Start, fixes how many pairs are loaded.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Lightmapping : MonoBehaviour
{
	public Transform[] spawners;

	private Transform nearestSpawner;

	private bool disabled;

	private int slots;

	public string old_terrain_name;

	public string terrain_name;

	public Lightmapping()
	{
	}

	public virtual void Start()
	{
		old_terrain_name = string.Empty;
		disabled = false;
		slots = LightmapSettings.lightmaps.Length;
		// The coroutine is started by name, so StopCoroutine("checkLightMaps") can end it; the
		// loop never exits by itself.
		StartCoroutine("checkLightMaps", 2.1f);
	}

	public virtual IEnumerator checkLightMaps(float waitTime)
	{
		while (true)
		{
			yield return new WaitForSeconds(waitTime);
			if (Simulation._mode_port)
			{
				disableSpawners();
			}
			else
			{
				enableSpawners();
			}
			if (TimeOfDay._TimeOfDay_Hour < 5 || TimeOfDay._TimeOfDay_Hour > 18)
			{
				// spawners[0] seeds the search, and later spawners are checked one frame apart.
				// Only a strictly shorter distance replaces the nearest, so ties keep the earlier
				// spawner.
				float nearestDistance = Vector3.Distance(Simulation._boat.transform.position, spawners[0].position);
				nearestSpawner = spawners[0];
				for (int i = 1; i < spawners.Length; i = checked(i + 1))
				{
					yield return null;
					float distance = Vector3.Distance(Simulation._boat.transform.position, spawners[i].position);
					if (!(distance >= nearestDistance))
					{
						nearestDistance = distance;
						nearestSpawner = spawners[i];
					}
				}
				string nearestLevel = terrain_name = nearestSpawner.gameObject.GetComponent<ZoneCheck>().levelName;
				print("terrain_name=" + nearestLevel);
				// Textures are reloaded only when the nearest zone's name changes, or after a day.
				if (!(old_terrain_name == nearestLevel))
				{
					old_terrain_name = nearestLevel;
					SetLightMaps(nearestLevel);
				}
			}
			else
			{
				LightmapSettings.lightmaps = new LightmapData[0];
				old_terrain_name = string.Empty;
			}
		}
	}

	public virtual void SetLightMaps(string pathString)
	{
		// One far/near pair is loaded per slot the scene started with (the day empties the list).
		// For example, 3 slots load LightmapFar-0..2 and LightmapNear-0..2 from Resources under
		// Lightmaps/<zone>.
		LightmapData[] lightmaps = new LightmapData[slots];
		for (int i = 0; i < slots; i = checked(i + 1))
		{
			print("Lightmaps/" + pathString + "/LightmapFar-" + i);
			print("Lightmaps/" + pathString + "/LightmapNear-" + i);
			checked
			{
				lightmaps[i] = new LightmapData();
				lightmaps[i].lightmapFar = Resources.Load("Lightmaps/" + pathString + "/LightmapFar-" + i, typeof(Texture2D)) as Texture2D;
				lightmaps[i].lightmapNear = Resources.Load("Lightmaps/" + pathString + "/LightmapNear-" + i, typeof(Texture2D)) as Texture2D;
			}
		}
		LightmapSettings.lightmaps = lightmaps;
		LightmapSettings.lightmapsMode = LightmapsMode.Dual;
	}

	public virtual void disableSpawners()
	{
		// The disabled flag makes the layer change run only when port mode switches on or off.
		if (!disabled)
		{
			// This starts at index 1, so spawners[0] keeps its layer; layer 2 is Unity's built-in
			// Ignore Raycast layer.
			for (int i = 1; i < spawners.Length; i = checked(i + 1))
			{
				spawners[i].gameObject.layer = 2;
			}
			disabled = true;
		}
	}

	public virtual void enableSpawners()
	{
		if (disabled)
		{
			for (int i = 1; i < spawners.Length; i = checked(i + 1))
			{
				spawners[i].gameObject.layer = LayerMask.NameToLayer("Kavos");
			}
			disabled = false;
		}
	}
}
