/*
 * Offers the player's boat a random mission when it enters this trigger. OnTriggerEnter checks
 * shared Simulation state and starts getMissionDetails, which waits a random delay and picks an id
 * for startMission. startMission writes the mission id, item count and per-item cost into
 * Simulation, then enables the mission object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class MissionController : MonoBehaviour {

	public int mission_id = -1;

	private int distanceThreshold = 700;
	
	public void OnTriggerEnter(Collider hit)
	{
		bool goodFlag = true;
		
		int _layer = LayerMask.NameToLayer("MyBoat");
		
		if(hit.gameObject.layer == _layer)
		{
			Debug.Log("@@" + Time.time + " MISSION ALERT. _mode_treasure=" + Simulation._mode_treasure
		                + " _destination_port=" + Simulation._destination_port
		                + " _inMission=" + Simulation._inMission
		                + " _mode_pirate=" + Simulation._mode_pirate
		                + " time remains=" + Simulation._player_time_remaining); 
			
			// Continues only when _player_damage is negative, no treasure, pirate or mission mode
			// is active, a port is set and at least 30 time units remain.
			if(Simulation._player_damage >= 0 || Simulation._mode_treasure==true || Simulation._destination_port == -1 || Simulation._inMission == goodFlag || Simulation._mode_pirate == goodFlag || Simulation._player_time_remaining < 30) return;
			
			Simulation._missionCollider = transform;
			StartCoroutine(getMissionDetails());
		}
	}
	
	
	public IEnumerator getMissionDetails()
	{
		// The integer overload excludes 8, so the delay is 1 to 7 whole seconds.
		float waittime = Random.Range(1, 8);
		yield return new WaitForSeconds(waittime);
		
		List<int> missions = new List<int>();
		missions.Add(0);
		
		missions.Add(2);
		missions.Add(3);
		
		
		float dist = Vector3.Distance(Simulation._cruiseShip.transform.position, Simulation._boat.transform.position);
		
		// Adding id 1 twice when near the cruise ship gives it a two-in-five chance.
		if (dist < distanceThreshold)
		{
			missions.Add(1);
			missions.Add(1);
		}
		
		int id = Random.Range(0, missions.Count);
		
		startMission(missions[id]);
		
	}
	
	public void startMission(int _id)
	{
		// A preset mission_id overrides the random pick every time.
		if (mission_id == -1)
		{
			Simulation._missionId = _id;
			mission_id = Simulation._missionId;
		}
		else
		{
			Simulation._missionId = mission_id;
		}
		
		Simulation._inMission = true;
		
		if (Simulation._missionId == 1)
		{
			Simulation._missionItems = 2;
			Simulation._missionTaskCost = Mathf.CeilToInt(Simulation._bid_earnings*.5f/Simulation._missionItems);
		}
		else if (Simulation._missionId == 3)
		{
			Simulation._missionItems = 0;
			Simulation._missionTaskCost = 0;
		}
		else
		{
			// The integer overload gives 3 to 5 items; _bid_earnings 100 with 4 items costs
			// ceil(12.5) = 13 each.
			Simulation._missionItems = Random.Range(3, 6);
			Simulation._missionTaskCost = Mathf.CeilToInt(Simulation._bid_earnings*.5f/Simulation._missionItems);
		}
		Simulation.Functions_inst.enableMissionObject();
	}
}
