/*
 * A trigger at a port that reacts when an object tagged "Boat" enters or leaves it, except in port
 * mode. On entry it disables spawners, starts a day/night lights loop, plays the attached sound
 * and resets the parking timer; unless already docking, it also hands Simulation its camera
 * position, sets the anchor flag, plays a ding and shows a tip. On exit it undoes this: it
 * restores sailing mode and the boat's speed and drag, raises sails on sail boats and, if docking
 * was active, ends docking and resets every child sensor. LightsOn is shared by the lights loop
 * and the exit handler.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DockingSensor : MonoBehaviour
{
	/// <summary>
	/// Optional; when null, SetPortLights ends at once and no lights are switched.
	/// </summary>
	public GameObject PortLights;
	/// <summary>
	/// Needed from Start on, since Start deactivates it without a null check; on exit it is
	/// deactivated again through Simulation._selectedCameraPos.
	/// </summary>
	public GameObject CamPosition;
	GameObject boat;
	object sailboat;
	/// <summary>
	/// Records the lights' state so the loop only calls SetActiveRecursively when day or night
	/// changes.
	/// </summary>
	bool LightsOn;


	public void Start()
	{
		if(PortLights != null)
		{
			PortLights.SetActiveRecursively(false);
		}
		LightsOn = false;

		CamPosition.active = false;
	}

	public void OnTriggerEnter(Collider hit)
	{
		if(Simulation._mode_port)
			return;
		if(hit != null && hit.gameObject.tag == "Boat")
		{
			// In buy-boat mode, an entry within 2 seconds of the stored buy-boat time is ignored.
			if(Simulation._mode_buyBoat)
				if(Time.time - StartGame._ms_we_buy_boat_sensor_hack < 2)
					return;

			Debug.Log("@@" + Time.time + " ENTER SENSOR: " + gameObject.name);

			Simulation._disableSpawners = true;

			// With a waitTime of 1.0, the lights are checked once a second until OnTriggerExit
			// stops all coroutines.
			StartCoroutine("SetPortLights", 1.0f);

			// Slow water sound
			AudioSource src = GetComponent<AudioSource>();
			if(src != null)
			{
				src.Play();
			}
			
			// Reset timer
			ParkingZone._secondsElapsed = (int)Time.time;

			//Boat
			if(!Simulation._mode_docking)
			{
				Simulation._selectedCameraPos = CamPosition;
				Simulation._b_anchor = 1;
				Simulation._ding_snd.GetComponent<AudioSource>().Play();

				//Tips
				Simulation.Functions_inst.Message_Help_Or_Tutorial("7", StartGame.str_tutorial_7, StartGame.str_tutorial_tut4);
			}
		}
	}

	public void OnTriggerExit(Collider hit)
	{
		if(Simulation._mode_port)
			return;
		if(hit != null && hit.gameObject.tag == "Boat")
		{
			Debug.Log("@@" + Time.time + " EXIT SENSOR: " + gameObject.name);
			Simulation._disableSpawners = false;

			// Slow water sound
			AudioSource src = GetComponent<AudioSource>();
			if(src != null)
			{
				src.Stop();
			}

			Simulation._b_anchor = 0;
			// An enter while docking sets no camera position.
			if(Simulation._selectedCameraPos != null)
				Simulation._selectedCameraPos.active = false;
			Simulation._selectedCameraPos = null;
			Simulation._mode_sailing = true;

			// The loop is stopped before the lights are switched off, so a later night-time check
			// cannot turn them back on.
			StopAllCoroutines();
			if(PortLights != null)
				PortLights.SetActiveRecursively(false);
			LightsOn = false;

			// Reads the limits from the MoveBoat component on Simulation._boat and writes them
			// back into Simulation's speed and drag.
			MoveBoat boat = Simulation._boat.GetComponent<MoveBoat>();

			Simulation._max_speed = boat.b_MaxSpeed;
			Simulation._drag_force = boat.b_DragForce;

			// Boats
			if(Simulation._boat_type == (int)BoatScale.SailPrefab)
			{
				Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.bringSailsUp());
				Simulation.Functions_inst.setSailingMode();
			}

			//Boat
			if(Simulation._mode_docking)
			{
				Simulation._mode_docking = false;
				Simulation._camera_inner.camera.depth = -1;

				Simulation.Functions_inst.setControls();

				// The list includes this object's own transform. DontRequireReceiver lets objects
				// that lack these methods be passed over without an error.
				foreach (Transform sensor in gameObject.transform.GetComponentsInChildren<Transform>()) 
				{
					sensor.gameObject.BroadcastMessage("resetLabel", 1f, SendMessageOptions.DontRequireReceiver);
					sensor.gameObject.BroadcastMessage("removeAnchor", 1f, SendMessageOptions.DontRequireReceiver);
					sensor.gameObject.BroadcastMessage("removeKavos", 1f, SendMessageOptions.DontRequireReceiver);
					sensor.gameObject.layer = LayerMask.NameToLayer("Kavos");
					Destroy(sensor.gameObject.GetComponent("LineRenderer"));
				}

				Simulation.Functions_inst.Message_Help("b", StartGame.str_tutorial_B); //"Return to open ocean."
			}
		}
	}

	

	public IEnumerator SetPortLights(float waitTime)
	{
		// No lights
		if(PortLights == null)
			yield break;

		// The loop never ends by itself; it runs until the coroutine is stopped.
		while(true)
		{
			// Port lights on/off for day/night
			if((TimeOfDay._TimeOfDay_Hour < 5 || TimeOfDay._TimeOfDay_Hour > 18))
			{
				if(!LightsOn)
				{
					PortLights.SetActiveRecursively(true);
					LightsOn = true;
				}
			}
			else
			{
				if(LightsOn)
				{
					PortLights.SetActiveRecursively(false);
					LightsOn = false;
				}
			}

			yield return new WaitForSeconds(waitTime);
		}
	}
}
