/*
 * Starts a docking test at port 5, as both destination and current port, with 800 time on a
 * running countdown.
 */
using UnityEngine;

[System.Serializable]
public class TestDocking : MonoBehaviour {

	public void Start ()

	{
		
		Simulation._destination_port = 5;
		Simulation._current_port = 5;
		Simulation._player_time_remaining = 800;
		Simulation.Countdown_inst.startTimer();
		
	}
	
}
