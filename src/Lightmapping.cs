using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Lightmapping : MonoBehaviour
{
	public Transform[] spawners;

	private Transform pos;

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
		// The coroutine is started by name, with a 2.1 s pause between checks.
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
			// Zone lightmaps load only for hours above 18 or below 5. Other hours clear them.
			if (TimeOfDay._TimeOfDay_Hour < 5 || TimeOfDay._TimeOfDay_Hour > 18)
			{
				float dist1 = Vector3.Distance(Simulation._boat.transform.position, spawners[0].position);
				pos = spawners[0];
				for (int i = 1; i < spawners.Length; i = checked(i + 1))
				{
					// One spawner is measured per frame, which spreads the search over several
					// frames.
					yield return null;
					float dist2 = Vector3.Distance(Simulation._boat.transform.position, spawners[i].position);
					if (!(dist2 >= dist1))
					{
						dist1 = dist2;
						pos = spawners[i];
					}
				}
				string text = terrain_name = pos.gameObject.GetComponent<ZoneCheck>().levelName;
				print("terrain_name=" + text);
				// Textures are reloaded only when the nearest zone's name changes, or after a day.
				if (!(old_terrain_name == text))
				{
					old_terrain_name = text;
					SetLightMaps(text);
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
		LightmapData[] array2 = new LightmapData[slots];
		for (int i = 0; i < slots; i = checked(i + 1))
		{
			print("Lightmaps/" + pathString + "/LightmapFar-" + i);
			print("Lightmaps/" + pathString + "/LightmapNear-" + i);
			checked
			{
				array2[i] = new LightmapData();
				array2[i].lightmapFar = Resources.Load("Lightmaps/" + pathString + "/LightmapFar-" + i, typeof(Texture2D)) as Texture2D;
				array2[i].lightmapNear = Resources.Load("Lightmaps/" + pathString + "/LightmapNear-" + i, typeof(Texture2D)) as Texture2D;
			}
		}
		LightmapSettings.lightmaps = array2;
		LightmapSettings.lightmapsMode = LightmapsMode.Dual;
	}

	public virtual void disableSpawners()
	{
		// The disabled flag makes each switch run once per mode change, not on every check.
		if (!disabled)
		{
			// Spawner 0 never changes layer. In port mode the others go to layer 2; outside port
			// they go to the "Kavos" layer.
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
