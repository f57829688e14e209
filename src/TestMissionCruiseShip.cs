/*
 * Places the boat at (-560, 0, -1662) with destination and current port 2, starts the countdown
 * from 800, and gives the Area1 controller mission id 1.
 */
using UnityEngine;

[System.Serializable]
public class TestMissionCruiseShip : MonoBehaviour {

	private MissionController m_controller;

    public virtual void Start()

    {
		
		Simulation._boat.transform.position = new Vector3(-560, 0, -1662);
		
		Simulation._destination_port = 2;
		Simulation._current_port = 2;
		Simulation._player_time_remaining = 800;
		Simulation.Countdown_inst.startTimer();
		
		m_controller = GameObject.Find("Area1").GetComponent<MissionController>();
		m_controller.mission_id = 1;
		
	}
	
}
