/*
 * Runs a photo mission. It scatters photographable items ahead of the camera and lets the player
 * switch into a photo view to take shots. Each shot is scored by how close to an item's centre it
 * lands, and the mission ends on success, failure or aborted spawning. OnEnable resets state and
 * starts SpawnItems, which repeatedly launches CreateItem and reads the test_collided flag that
 * CreateItem leaves behind to count good placements. Update drives the photo-mode toggle and the
 * shutter, while takeShot, determineShotPercent, countShotPercent and FadeOnGUIAlpha run as
 * chained coroutines whose fields OnGUI draws each frame. The failure and success paths end in
 * Wrap_Up, which counts and destroys surviving items and restores the normal camera.
 */
using System;
using Boo.Lang.Runtime;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Mission0 : MonoBehaviour
{
	public GUISkin hudSkin;
	/// <summary>
	/// Parallel to itemsType: the same index picks a prefab and its placement type, 1 to 4, which
	/// CreateItem uses to choose a spawn height.
	/// </summary>
	public GameObject[] itemsPrefab;
	public int[] itemsType;
	public Texture2D MaskTexture;
	public Texture2D photo;
	public Transform testCollider;
	public Texture2D successTex;
	public AudioClip stampSound;
	public AudioClip missionSuccessMusic;
	/// <summary>
	/// Every spawned item. Entries compare equal to null once destroyed, which Wrap_Up and
	/// MessageRemaining rely on to count what is left.
	/// </summary>
	public List<GameObject> itemsInstantiated;
	/// <summary>
	/// True for 0.2 s after each shot. While true it blocks a new shot, makes OnGUI draw the flash
	/// mask and stops countShotPercent.
	/// </summary>
	private bool photoClick;
	private string shotPercent_str;
	private string shotResult_str;
	private int shotPercent;
	private string photosTotalStr;
	private string pointsStr;
	/// <summary>
	/// Item list built from " :: name" fragments and appended to the popup and info-panel text.
	/// </summary>
	public string whole_message;
	private GameObject sailFRONT;
	public float spawnRay;
	public int shotThreshold;
	private int FOV;
	/// <summary>
	/// Set by CreateItem when it rejects a placement, and read by SpawnItems half a second after
	/// starting it.
	/// </summary>
	private bool test_collided;
	private float nativeVerticalResolution;
	private float nativeHorizontalResolution;
	private bool success;
	/// <summary>
	/// alpha, tex_x, tex_y and scrolly position and fade the success stamp, which is drawn while
	/// success is true.
	/// </summary>
	private float alpha;
	private int tex_x;
	private int tex_y;
	private int scrolly;

	/// <summary>
	/// Defaults are a 2-unit probe sphere, a 50 percent pass mark, a 1600x1200 GUI design space and
	/// the stamp's position in that space. Unity may replace the public values with ones saved on
	/// the component.
	/// </summary>
	public Mission0()
	{
		spawnRay = 2f;
		shotThreshold = 50;
		nativeVerticalResolution = 1200f;
		nativeHorizontalResolution = 1600f;
		tex_x = 605;
		tex_y = 500;
	}

	public virtual void OnEnable()
	{
		// Does nothing unless Simulation._mission0 is set. The front sail is looked up only for
		// boat type 1, which matches the only cases where Update and Wrap_Up toggle it.
		if (!(Simulation._mission0 == null))
		{
			if (Simulation._boat_type == 1)
			{
				sailFRONT = Simulation._boat.transform.Find("FrontSail").gameObject;
			}
			Simulation._mode_photo = false;
			shotPercent = 0;
			photosTotalStr = Simulation._cameraFilm.ToString();
			shotPercent_str = string.Empty;
			shotResult_str = string.Empty;
			pointsStr = string.Empty;
			success = false;
			photoClick = false;
			itemsInstantiated = new List<GameObject>();
			StartCoroutine_Auto(SpawnItems());
		}
	}

	public virtual void OnGUI()
	{
		// Scales all GUI drawing from a 1600x1200 design space to the screen, so every Rect below
		// is in design units; on an 800x600 screen each unit becomes half a pixel.
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3((float) Screen.width / nativeHorizontalResolution, (float) Screen.height / nativeVerticalResolution, (float) 1));
		GUI.skin = hudSkin;
		GUI.depth = 1;
		if (Simulation._mode_photo)
		{
			GUI.DrawTexture(new Rect((float) 0, (float) 0, nativeHorizontalResolution, nativeVerticalResolution), photo);
			GUI.Label(new Rect((float) 420, (float) 1125, (float) 100, (float) 70), photosTotalStr, "topDigitalEnlarged");
			GUI.Label(new Rect((float) 750, (float) 1125, (float) 160, (float) 70), Mathf.CeilToInt(Simulation._camera_inner.fieldOfView).ToString(), "topDigitalEnlarged");
			GUI.Label(new Rect((float) 700, (float) 45, (float) 600, (float) 70), shotPercent_str, "topDigitalEnlarged");
			GUI.Label(new Rect((float) 1000, (float) 45, (float) 600, (float) 70), shotResult_str, "topDigitalEnlarged");
		}
		if (photoClick)
		{
			// Flash shown while photoClick holds, covering the view above the bottom status strip.
			GUI.DrawTexture(new Rect((float) 0, (float) 0, (float) 1600, (float) 1090), MaskTexture, ScaleMode.StretchToFill, true);
		}
		if (success)
		{
			GUI.color = new Color((float) 1, (float) 1, (float) 1, alpha);
			GUI.DrawTexture(new Rect((float) tex_x, (float) tex_y, (float) 388, (float) 198), successTex);
			// The points label rises as FadeOnGUIAlpha grows scrolly while the stamp fades.
			GUI.Label(new Rect((float) tex_x, (float) (tex_y - scrolly), (float) 360, (float) 200), pointsStr, "fnt_whoa");
		}
	}

	public virtual void Update()
	{
		// The end conditions are checked first, and each one fails and wraps up the mission; input
		// is handled only when none of them applies.
		if (Simulation._player_time_remaining < 1)
		{
			missionFailed(0);
			Wrap_Up();
		}
		else if (Simulation._mode_docking)
		{
			missionFailed(3);
			Wrap_Up();
		}
		else if (Simulation._player_damage >= 0)
		{
			missionFailed(0);
			Wrap_Up();
		}
		else
		{
			// Entering photo mode puts the inner camera at depth 0, widens the main camera to 80
			// degrees, makes its collider a trigger and hides the front sail. Leaving reverses
			// each of these, as Wrap_Up also does.
			if (Input.GetMouseButtonUp(1))
			{
				if (!Simulation._mode_photo)
				{
					removeHUDS();
					Simulation._mode_photo = true;
					Simulation._camera_inner.depth = (float) 0;
					Simulation._camera.camera.fieldOfView = (float) 80;
					Simulation._camera.collider.isTrigger = true;
					if (Simulation._boat_type == 1)
					{
						sailFRONT.active = false;
					}
					Cameras.SelectCamera(5);
				}
				else
				{
					Simulation._mode_photo = false;
					Simulation._camera_inner.depth = (float) -1;
					Simulation._camera.camera.fieldOfView = (float) 70;
					Simulation._camera.collider.isTrigger = false;
					if (Simulation._boat_type == 1)
					{
						sailFRONT.active = true;
					}
					Cameras.SelectCamera(3);
				}
			}
			// Fires only while no shot is in progress, so holding the button down fires again each
			// time photoClick clears. With no film left the mission fails as type 2.
			if (Simulation._mode_photo && Input.GetMouseButton(0) && Simulation._mode_photo && !photoClick)
			{
				if (Simulation._cameraFilm > 0)
				{
					StartCoroutine_Auto(takeShot());
				}
				else
				{
					shotPercent_str = string.Empty;
					missionFailed(2);
					Wrap_Up();
				}
			}
		}
	}

	/// <summary>
	/// Each attempt starts CreateItem and waits 0.5 s so its one or two frames of work can finish.
	/// The attempt counts only if test_collided stayed false.
	/// </summary>
	public virtual IEnumerator SpawnItems()
	{
		int spawnedItems = 0;
		int tries = 0;
		whole_message = "\n";
		while (spawnedItems < Simulation._missionItems)
		{
			if (Pause._IsGamePaused)
			{
				break;
			}
			if (Simulation._mode_docking)
			{
				break;
			}
			// Ends the loop after 26 attempts and shrinks the target to what was placed; for
			// example, a target of 5 with 3 placements becomes 3.
			if (tries > 25)
			{
				Simulation._missionItems = spawnedItems;
				break;
			}
			StartCoroutine_Auto(CreateItem());
			yield return new WaitForSeconds(0.5f);
			tries++;
			if (test_collided)
			{
			}
			else
			{
				spawnedItems++;
			}
		}
		// A pause ends the coroutine without announcing anything. Docking or zero placements end
		// the mission through Wrap_Up instead.
		if (Pause._IsGamePaused)
		{
			yield break;
		}
		if (Simulation._mode_docking)
		{
			Wrap_Up();
			yield break;
		}
		if (spawnedItems == 0)
		{
			Wrap_Up();
			yield break;
		}
		testCollider.gameObject.active = false;
		Simulation._missionItems = spawnedItems;
		// The objective text takes the final count, notes when the film is empty and lists each
		// placed item's name.
		string txt = string.Format(StartGame.str_MissionObjective0, (object) Simulation._missionItems);
		if (Simulation._cameraFilm == 0)
		{
			txt = RuntimeServices.op_Addition(txt, RuntimeServices.op_Addition("\n", StartGame.str_needFilm));
		}
		txt = RuntimeServices.op_Addition(txt, whole_message);
		Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.Show_Immediate(txt));
		// Turns the radar on. After 4 s it shows help, and after 3 more seconds it puts the
		// remaining count and list into the info panel.
		Simulation._b_radar = 1;
		Simulation._ding_snd.GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds((float) 4);
		Simulation.Functions_inst.Message_Help_Always(StartGame.str_tutorial_AlwaysD);
		yield return new WaitForSeconds((float) 3);
		Simulation._b_info = 1;
		Simulation._currentMessage = RuntimeServices.op_Addition(string.Format(StartGame.str_remainingItems, (object) Simulation._missionItems), whole_message);
	}

	public virtual void Wrap_Up()
	{
		// The predicate relies on Unity objects converting to false once destroyed, so only living
		// items are counted; with 3 spawned and 2 photographed it stores 1.
		Simulation._missionItems = itemsInstantiated.FindAll(i => i).Count;
		for (int a = 0; a < itemsInstantiated.Count; a++)
		{
			if (itemsInstantiated[a] == null)
			{
				continue;
			}
			UnityEngine.Object.Destroy(itemsInstantiated[a]);
		}
		Simulation._b_radar = 0;
		Simulation._radar.active = false;
		Simulation._mode_preview = false;
		Simulation._mode_photo = false;
		Cameras.SelectCamera(3);
		Simulation._camera_inner.depth = (float) -1;
		Simulation._camera.camera.fieldOfView = (float) 70;
		Simulation._camera.collider.isTrigger = false;
		if (Simulation._boat_type == 1)
		{
			sailFRONT.active = true;
		}
		Simulation.Functions_inst.disableMissionObject();
	}

	public virtual void missionFailed(int type)
	{
		// Every type shows the help message. Types 0, 2 and 3 record a failed mission; type 2, the
		// out-of-film case, also removes 13 to 20 reputation (the int Range excludes its upper
		// bound) and shows the no-photos popup.
		Simulation.Functions_inst.Message_Help("e", StartGame.str_tutorial_E);
		if (type == 0)
		{
			Simulation.Functions_inst.updateCompletedMissions(false);
		}
		else if (type == 2)
		{
			Simulation.Functions_inst.updateCompletedMissions(false);
			int reputationLoss = UnityEngine.Random.Range(-20, -12);
			Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.playerReputation(reputationLoss));
			Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.Show_Immediate(StartGame.str_noPhotos));
		}
		else if (type == 3)
		{
			Simulation.Functions_inst.updateCompletedMissions(false);
		}
	}

	public virtual IEnumerator CreateItem()
	{
		int index;
		GameObject newItem;
		Vector3 spawnPosition;
		int spawnRandom;
		RaycastHit hit;
		float terrainLevelLimit;
		Transform child;
		// Picks a point 100 to 399 units ahead of the camera, moves it by -200 to 199 along world
		// x and sphere-casts down from height 200. This makes terrainLevelLimit 200 minus the cast
		// distance, roughly the surface height.
		spawnRandom = UnityEngine.Random.Range(-200, 200);
		spawnPosition = Simulation._camera.transform.TransformPoint(Vector3.forward * (float) UnityEngine.Random.Range(100, 400));
		spawnPosition.x = spawnPosition.x + spawnRandom;
		spawnPosition.y = 200;
		hit = new RaycastHit();
		Physics.SphereCast(spawnPosition, spawnRay, -Vector3.up, out hit, (float) 400);
		terrainLevelLimit = (float) 200 - hit.distance;
		// Hitting anything that is not terrain rejects the spot.
		if (hit.transform != null && hit.transform.name.IndexOf("Terrain") == -1)
		{
			test_collided = true;
			yield break;
		}
		// Height bands: strictly between -15 and -3 allows any type of 2 or higher; above 0 up to
		// 40 forces type 1; above 40 forces type 2; from -3 to 0, or -15 and below, is rejected.
		// For example, a limit of -10 allows types 2 to 4, while 20 forces type 1.
		if (terrainLevelLimit >= -3 || terrainLevelLimit <= -15)
		{
			if (terrainLevelLimit > 40 || terrainLevelLimit <= 0)
			{
				if (terrainLevelLimit <= 40)
				{
					test_collided = true;
					yield break;
				}
				else
				{
					index = UnityEngine.Random.Range(0, Extensions.get_length(itemsPrefab));
					int itemType = itemsType[index];
					// Redraws the index until its type fits the band.
					while (itemType != 2)
					{
						index = UnityEngine.Random.Range(0, Extensions.get_length(itemsPrefab));
						itemType = itemsType[index];
					}
				}
			}
			else
			{
				index = UnityEngine.Random.Range(0, Extensions.get_length(itemsPrefab));
				int itemType = itemsType[index];
				while (itemType != 1)
				{
					index = UnityEngine.Random.Range(0, Extensions.get_length(itemsPrefab));
					itemType = itemsType[index];
				}
			}
		}
		else
		{
			index = UnityEngine.Random.Range(0, Extensions.get_length(itemsPrefab));
			int itemType = itemsType[index];
			while (itemType < 2)
			{
				index = UnityEngine.Random.Range(0, Extensions.get_length(itemsPrefab));
				itemType = itemsType[index];
			}
		}
		// From here the spot is accepted. Clearing both flags before any probe check lets
		// SpawnItems count this attempt unless a later check sets test_collided again.
		Simulation._spawnerCollided = false;
		test_collided = false;
		testCollider.gameObject.active = false;
		yield return null;
		UnityEngine.Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("@@ ", itemsPrefab[index]), " - "), index));
		// Type 1 sits 5 units above the surface, faces the boat, falls under gravity and skips the
		// probe check.
		if (itemsType[index] == 1)
		{
			spawnPosition.y = terrainLevelLimit + 5;
			newItem = (GameObject) Instantiate(itemsPrefab[index], spawnPosition, Quaternion.LookRotation(Simulation._boat.transform.position - spawnPosition));
			// If the root is tagged SpawnPrefab, the root is retagged; otherwise its direct
			// children with that tag are, since enumerating a Transform yields its children. The
			// MissionItem tag and Photo layer are what determineShotPercent's raycast and tag
			// check accept.
			if (newItem.tag == "SpawnPrefab")
			{
				newItem.tag = "MissionItem";
				newItem.layer = LayerMask.NameToLayer("Photo");
			}
			else
			{
				IEnumerator iterator = UnityRuntimeServices.GetEnumerator(newItem.transform);
				while (iterator.MoveNext())
				{
					object temp1 = iterator.Current;
					if (!(temp1 is Transform))
					{
						temp1 = RuntimeServices.Coerce(temp1, typeof(Transform));
					}
					child = (Transform) temp1;
					if (child.CompareTag("SpawnPrefab"))
					{
						child.gameObject.tag = "MissionItem";
						UnityRuntimeServices.Update(iterator, child);
						child.gameObject.layer = LayerMask.NameToLayer("Photo");
						UnityRuntimeServices.Update(iterator, child);
					}
				}
			}
			whole_message = RuntimeServices.op_Addition(whole_message, RuntimeServices.op_Addition(" :: ", localizeItemName(itemsPrefab[index].name)));
			itemsInstantiated.Add(newItem);
			newItem.rigidbody.useGravity = true;
		}
		else if (itemsType[index] == 2)
		{
			// Type 2 goes at height 40. The probe is moved there and given a frame, and the spot
			// is rejected if Simulation._spawnerCollided, cleared above, is set by then.
			spawnPosition.y = 40;
			testCollider.position = spawnPosition;
			testCollider.gameObject.active = true;
			yield return null;
			if (Simulation._spawnerCollided)
			{
				test_collided = true;
				yield break;
			}
			newItem = (GameObject) Instantiate(itemsPrefab[index], spawnPosition, Quaternion.identity);
			if (newItem.tag == "SpawnPrefab")
			{
				newItem.tag = "MissionItem";
				newItem.layer = LayerMask.NameToLayer("Photo");
			}
			else
			{
				IEnumerator iterator2 = UnityRuntimeServices.GetEnumerator(newItem.transform);
				while (iterator2.MoveNext())
				{
					object temp2 = iterator2.Current;
					if (!(temp2 is Transform))
					{
						temp2 = RuntimeServices.Coerce(temp2, typeof(Transform));
					}
					child = (Transform) temp2;
					if (child.CompareTag("SpawnPrefab"))
					{
						child.gameObject.tag = "MissionItem";
						UnityRuntimeServices.Update(iterator2, child);
						child.gameObject.layer = LayerMask.NameToLayer("Photo");
						UnityRuntimeServices.Update(iterator2, child);
					}
				}
			}
			whole_message = RuntimeServices.op_Addition(whole_message, RuntimeServices.op_Addition(" :: ", localizeItemName(itemsPrefab[index].name)));
			itemsInstantiated.Add(newItem);
		}
		else if (itemsType[index] == 3)
		{
			// Type 3 goes at height 0, with the same one-frame probe check.
			spawnPosition.y = 0;
			testCollider.position = spawnPosition;
			testCollider.gameObject.active = true;
			yield return null;
			if (Simulation._spawnerCollided)
			{
				test_collided = true;
				yield break;
			}
			newItem = (GameObject) Instantiate(itemsPrefab[index], spawnPosition, Quaternion.identity);
			if (newItem.tag == "SpawnPrefab")
			{
				newItem.tag = "MissionItem";
				newItem.layer = LayerMask.NameToLayer("Photo");
			}
			else
			{
				IEnumerator iterator3 = UnityRuntimeServices.GetEnumerator(newItem.transform);
				while (iterator3.MoveNext())
				{
					object temp3 = iterator3.Current;
					if (!(temp3 is Transform))
					{
						temp3 = RuntimeServices.Coerce(temp3, typeof(Transform));
					}
					child = (Transform) temp3;
					if (child.CompareTag("SpawnPrefab"))
					{
						child.gameObject.tag = "MissionItem";
						UnityRuntimeServices.Update(iterator3, child);
						child.gameObject.layer = LayerMask.NameToLayer("Photo");
						UnityRuntimeServices.Update(iterator3, child);
					}
				}
			}
			whole_message = RuntimeServices.op_Addition(whole_message, RuntimeServices.op_Addition(" :: ", localizeItemName(itemsPrefab[index].name)));
			itemsInstantiated.Add(newItem);
		}
		else if (itemsType[index] == 4)
		{
			// Type 4 only arises in the -15 to -3 band. Dolphin is fixed at -3; others get a
			// random height between -3 and the surface.
			if (itemsPrefab[index].name == "Dolphin")
			{
				spawnPosition.y = -3;
				testCollider.position = spawnPosition;
				testCollider.gameObject.active = true;
				yield return null;
				if (Simulation._spawnerCollided)
				{
					test_collided = true;
					yield break;
				}
			}
			else
			{
				spawnPosition.y = UnityEngine.Random.Range((float) -3, terrainLevelLimit);
				testCollider.position = spawnPosition;
				testCollider.gameObject.active = true;
				yield return null;
				if (Simulation._spawnerCollided)
				{
					test_collided = true;
					yield break;
				}
			}
			newItem = (GameObject) Instantiate(itemsPrefab[index], spawnPosition, Quaternion.identity);
			if (newItem.tag == "SpawnPrefab")
			{
				newItem.tag = "MissionItem";
				newItem.layer = LayerMask.NameToLayer("Photo");
			}
			else
			{
				IEnumerator iterator4 = UnityRuntimeServices.GetEnumerator(newItem.transform);
				while (iterator4.MoveNext())
				{
					object temp4 = iterator4.Current;
					if (!(temp4 is Transform))
					{
						temp4 = RuntimeServices.Coerce(temp4, typeof(Transform));
					}
					child = (Transform) temp4;
					if (child.CompareTag("SpawnPrefab"))
					{
						child.gameObject.tag = "MissionItem";
						UnityRuntimeServices.Update(iterator4, child);
						child.gameObject.layer = LayerMask.NameToLayer("Photo");
						UnityRuntimeServices.Update(iterator4, child);
					}
				}
			}
			whole_message = RuntimeServices.op_Addition(whole_message, RuntimeServices.op_Addition(" :: ", localizeItemName(itemsPrefab[index].name)));
			itemsInstantiated.Add(newItem);
		}
	}

	public virtual IEnumerator takeShot()
	{
		// Shows the flash for 0.2 s, spends one film and clears the previous result before
		// scoring.
		photoClick = true;
		audio.Play();
		yield return new WaitForSeconds(0.2f);
		photoClick = false;
		Simulation._cameraFilm--;
		photosTotalStr = Simulation._cameraFilm.ToString();
		shotPercent_str = string.Empty;
		shotResult_str = string.Empty;
		StartCoroutine_Auto(determineShotPercent());
	}

	public virtual IEnumerator determineShotPercent()
	{
		RaycastHit hit;
		int layerMask;
		float accuracy;
		float accuracyBounds;
		float threshold;
		int pointsAwarded;
		hit = new RaycastHit();
		shotPercent = 0;
		// Casts only against the Photo layer, along the camera's centre line, up to 800 units.
		layerMask = 1 << LayerMask.NameToLayer("Photo");
		if (Physics.Raycast(Simulation._camera.transform.position, Simulation._camera.transform.forward, out hit, (float) 800, layerMask))
		{
			if (hit.transform.tag == "MissionItem")
			{
				// Scores by the distance from the hit point to the object's pivot, scaled by the
				// collider's x-by-y face area floored at 5. Example: a 4x3 box gives 12 and a
				// threshold of 260/12 ≈ 21.7, so a hit 2 units off centre scores 100 - 43.3,
				// truncated to 56.
				accuracy = Vector3.Distance(hit.point, hit.transform.position);
				accuracyBounds = hit.collider.bounds.size.x * hit.collider.bounds.size.y;
				if (!(accuracyBounds >= 5))
				{
					accuracyBounds = 5f;
				}
				threshold = 260 / accuracyBounds;
				shotPercent = (int) (100 - accuracy * threshold);
				shotPercent = Mathf.Clamp(shotPercent, 0, 100);
				UnityEngine.Debug.Log(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("@@", Time.time), " HIT: "), hit.transform.name), "  "), hit.transform.tag), "...accuracy:"), accuracy), " thres:"), hit.distance), " shotPercent:"), shotPercent), " bounds:"), accuracyBounds));
				StartCoroutine_Auto(countShotPercent());
				// Above shotThreshold the hit object is destroyed, or its parent when it has one,
				// since tagged children carry the colliders. Points are shotPercent minus 20, so
				// 56 pays 36.
				if (shotPercent > shotThreshold)
				{
					success = true;
					if (hit.transform.parent == null)
					{
						UnityEngine.Object.Destroy(hit.transform.gameObject);
					}
					else
					{
						UnityEngine.Object.Destroy(hit.transform.parent.gameObject);
					}
					// The OK text appears only above 75; scores from the pass mark up to 75 leave
					// the result blank.
					if (shotPercent > 75)
					{
						shotResult_str = StartGame.str_shootOK;
					}
					pointsAwarded = shotPercent - 20;
					pointsStr = RuntimeServices.op_Addition(pointsAwarded.ToString(), StartGame.moneySymbol);
					Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.setMoney(int.Parse(Simulation._player_money) + pointsAwarded));
					AudioSource.PlayClipAtPoint(stampSound, Simulation._camera.transform.position);
					// Waiting out the 3 s fade lets the deferred Destroy take effect before
					// MessageRemaining recounts.
					yield return StartCoroutine_Auto(FadeOnGUIAlpha(3f, Fade.Out));
					StartCoroutine_Auto(MessageRemaining());
				}
				else
				{
					shotResult_str = StartGame.str_shootFailed;
				}
			}
		}
	}

	public virtual IEnumerator countShotPercent()
	{
		// Counts up 4 per frame. It stops at the first multiple of 4 at or above shotPercent (57
		// shows 60), or when a new shot starts.
		int shotCount = 0;
		shotPercent_str = RuntimeServices.op_Addition(shotCount.ToString(), "/100");
		while (shotCount < shotPercent && !photoClick)
		{
			shotCount += 4;
			yield return null;
			shotPercent_str = RuntimeServices.op_Addition(shotCount.ToString(), "/100");
		}
	}

	public virtual void SuccessFinish()
	{
		// With int bounds, Range gives 8 to 14 reputation.
		int randomReputation = UnityEngine.Random.Range(8, 15);
		Simulation.Functions_inst.StartCoroutine_Auto(Simulation.Functions_inst.playerReputation(randomReputation));
		Simulation.Functions_inst.PlayAudioClip(missionSuccessMusic, Vector3.zero, 0.3f);
		Simulation.Functions_inst.updateCompletedMissions(true);
		Simulation.Messages_inst.AddMessage(StartGame.str_allPhotos);
	}

	public virtual void removeHUDS()
	{
		// Clears the hover popup and an open menu so they do not cover the photo view.
		Simulation.PopUp_inst.StartCoroutine_Auto(Simulation.PopUp_inst.HideHover());
		if (Simulation._mode_menu)
		{
			Simulation.KeyPress_inst.hideMenu();
		}
	}

	public virtual IEnumerator FadeOnGUIAlpha(float timer, Fade fadeType)
	{
		float start;
		float end;
		float i;
		float step;
		// i advances by deltaTime/timer, so the loop lasts about timer seconds. alpha is halved,
		// so the stamp is at most half opaque.
		start = fadeType != Fade.In ? 1f : (float) 0;
		end = fadeType != Fade.In ? (float) 0 : 1f;
		i = 0;
		step = 1f / timer;
		while (i < 1f)
		{
			i += step * Time.deltaTime;
			alpha = Mathf.Lerp(start, end, i) * 0.5f;
			// Truncated each frame, so at 60 fps scrolly gains 2 per frame rather than 2.17.
			scrolly = (int) (scrolly + 130 * Time.deltaTime);
			yield return null;
		}
		// Hides the stamp and resets its offset and text for the next success.
		success = false;
		scrolly = 0;
		pointsStr = string.Empty;
	}

	public virtual IEnumerator MessageRemaining()
	{
		// Rebuilds the remaining list from living items, one per frame. It strips the (Clone)
		// suffix that Instantiate adds so names match localizeItemName, and no survivors means the
		// mission is won.
		int count = 0;
		whole_message = string.Empty;
		for (int i = 0; i < itemsInstantiated.Count; i++)
		{
			if (itemsInstantiated[i] == null)
			{
				continue;
			}
			string nameStr = itemsInstantiated[i].name;
			nameStr = nameStr.Replace("(Clone)", string.Empty);
			whole_message = RuntimeServices.op_Addition(whole_message, RuntimeServices.op_Addition(" :: ", localizeItemName(nameStr)));
			Simulation.Messages_inst.AddMessage(RuntimeServices.op_Addition(":: ", localizeItemName(nameStr)));
			count++;
			yield return null;
		}
		if (count == 0)
		{
			SuccessFinish();
			Wrap_Up();
		}
		else
		{
			whole_message = RuntimeServices.op_Addition(string.Format(StartGame.str_remainingItems, (object) count), whole_message);
			Simulation._b_info = 1;
			Simulation._currentMessage = whole_message;
			Simulation.Messages_inst.AddMessage(string.Format(StartGame.str_remainingItems, (object) count));
		}
	}

	public virtual string localizeItemName(string itemName)
	{
		// Maps prefab names to localized labels; any other name gives null.
		return itemName == "Shark" ? StartGame._photo_Shark : (itemName == "Salaxi" ? StartGame._photo_Ray : (itemName == "Whale" ? StartGame._photo_Whale : (itemName == "Dolphin" ? StartGame._photo_Dolphin : (itemName == "Ancient Statue" ? StartGame._photo_AncientStatue : (itemName == "Tropic Bird" ? StartGame._photo_TropicBird : (itemName == "Water Plane" ? StartGame._photo_WaterPlane : null))))));
	}

	public virtual void Main()
	{
	}
}
