using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// On the clickable label of a tourist that PortSensor places in port. A click makes this tourist the
/// selected passenger and opens BID_Passenger's booking with the trip the tourist asks for, in the
/// list showInfo reads: bidder count, destination port, seconds of slack on the trip, then three rival
/// bid offsets. The trip is drawn on the first click and kept, so the tourist asks the same each time.
/// </summary>
[System.Serializable]
public class ClickMan : MonoBehaviour
{
	List<int> trip;

	public void OnMouseDown()
	{
		// Only in port, one passenger at a time, and not once one is aboard.
		if (!enabled || !Simulation._mode_port || Pause._IsGamePaused || Simulation._selectedPassenger != null || Simulation._tourist != null)
			return;
		if (trip == null)
		{
			trip = new List<int>();
			trip.Add(Random.Range(1, 4));
			// Any port but this one.
			int port = Random.Range(0, Simulation._totalPorts - 1);
			trip.Add(port >= Simulation._current_port ? port + 1 : port);
			// Under 200 is a hurry, 300 and more an easy trip (BID_Passenger.getSuggestions).
			trip.Add(Random.Range(100, 400));
			for (int i = 0; i < 3; i++)
				trip.Add(Random.Range(-300, 301));
		}
		Simulation._selectedPassenger = gameObject;
		// The labels hide behind the booking panel; BID_Passenger.closeHUD shows them again.
		foreach (GameObject label in GameObject.FindGameObjectsWithTag("character"))
			label.renderer.enabled = false;
		Simulation.BIDPassenger_inst.showInfo(trip);
	}
}
