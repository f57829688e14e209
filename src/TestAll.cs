/*
 * Keyboard test harness that jumps the game into preset situations by writing Simulation's shared
 * fields and calling its instances. Update maps keys 1 to 0 to treasure, dive, docking, photo,
 * rescue, cruise ship, storm, pirate, reset and time-expired setups. The mission setups follow one
 * order: teleportingTasks, make the boat kinematic, set ports and _inMission, place the boat and
 * camera, clear every MissionController with resetMissionAreas, disable the mission object, give
 * MissionArea1 its mission id, then set the time, start the countdown and make the boat
 * non-kinematic again. Start copies the inspector flag demo into the static Demo.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TestAll : MonoBehaviour {
	
	/// <summary>
	/// Static, so it holds the demo flag of whichever TestAll instance ran Start last.
	/// </summary>
	static public bool Demo = false;
	public bool demo = false;
	
	private MissionController m_controller;
	
	Transform posObject;
	
	public GUISkin hudSkin;
	public string value;
	public GameObject spawn;
	
	public void Start(){
		spawn = GameObject.Find("spawn_Underwater");
		
		if (demo)
		{
			Demo = true;
		}
		else
		{
			Demo = false;
	    }
		
	}

	public void Update ()
	
	{
		
		
		if (Input.GetKeyDown("1"))
		
		{
			
			// Random.Range with ints excludes the upper bound, so the money is 800 to 2999.
			Simulation._treasureMoney = Random.Range(800, 3000);
			Simulation._treasureStoriesIndex = 0;
			Simulation._divingGear = 100;
            Simulation._treasurePosition = Vector3.zero;

            // The object is activated first because Unity cannot start a coroutine on an inactive
            // GameObject.
            Simulation.BIDOther_inst.gameObject.active = true;
            Simulation.BIDOther_inst.StartCoroutine(Simulation.BIDOther_inst.showTreasure());
		

			
		}
		


		else if (Input.GetKeyDown("2"))

		{
			Simulation._treasureMoney = Random.Range(800, 3000);
			Simulation._treasureStoriesIndex = 2;
			Simulation._divingGear = 600;
            
            Simulation.Treasure_inst.StartCoroutine(Simulation.Treasure_inst.dive());

		}
		
		else
		
		{
		
		// Keys 3 to 0 are read only when neither 1 nor 2 went down this frame; 3 is a separate if,
		// so pressing 3 together with one of 4 to 0 in the same frame runs both setups.
		if (Input.GetKeyDown("3"))
		
		{

			Dock_();


			
		}
		
		if (Input.GetKeyDown("4"))
		
		{
			
			Photo();


			
		}
		
		else if (Input.GetKeyDown("5"))
		
		{
			
			Rescue();

			
		}
		
		else if (Input.GetKeyDown("6"))
		
		{

			StartCoroutine(cruiseShip());
			
		}
		
		else if (Input.GetKeyDown("7"))
		
		{
			
			Storm();

			
		}
		
		else if (Input.GetKeyDown("8"))
		
		{
			
			pirates();
	
		}
		
		else if (Input.GetKeyDown("9"))
		
		{
			
			// Clears both ports and all mission areas and uses the same -999 time as pirates, with
			// damage set to 1, without starting the countdown.
			Simulation._destination_port = -1;
			Simulation._current_port = -1;
			resetMissionAreas();
            Simulation.Functions_inst.disableMissionObject();
			Simulation._player_time_remaining = -999;
            Simulation._player_damage = 1;
	
		}
		
		else if (Input.GetKeyDown("0"))
		
		{
			
			Simulation.Countdown_inst.TimeExpired(StartGame.c_str11);
	
		}
		
		}
				
	} // update
	
	
	public void setBidders1() {
		// Needs spawn from Start; if spawn_Underwater was not in the scene, spawn is null and this
		// throws.
		spawn.active = false;
	}
	
	public void setBidders2() {
		spawn.active = true;
	}
	
	public void substr() {
		// The reputation change is a random int from -12 to 13.
		Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.playerReputation(Random.Range(-12, 14)));
	}
	
	/// <summary>
	/// Same setup as Photo but with mission id -1 and only 140 time; MissionArea1 is set to -1 here
	/// and resetMissionAreas sets it to -1 again.
	/// </summary>
	public void randMission() {
		
		Simulation.Functions_inst.teleportingTasks();
		
        // Kept kinematic while the boat is moved through its transform, so forces do not act on it
        // until the setup ends.
        Simulation._boat.rigidbody.isKinematic = true;
		
		Simulation._destination_port = 2;
		Simulation._current_port = -1;
		Simulation._inMission = false;
		
        m_controller = GameObject.Find("MissionArea1").GetComponent<MissionController>();
        m_controller.mission_id = -1;
		
		// pos
        Simulation._boat.transform.position = new Vector3(1573, 0.17f, 660);
        Simulation._boat.transform.localRotation = Quaternion.Euler(0,-91,0);
		
	    //camera
        Simulation._camera.transform.position = Simulation._boat.transform.TransformPoint(0, 4, -30);
        Simulation._camera.transform.LookAt(Simulation._boat.transform.position);

		resetMissionAreas();
        Simulation.Functions_inst.disableMissionObject();
		
		Simulation._player_time_remaining = 140;

		Simulation.Countdown_inst.startTimer();

        Simulation._boat.rigidbody.isKinematic = false;
		
	}
	
	/// <summary>
	/// Photo mission setup: MissionArea1 gets mission id 0 and the timer 1400.
	/// </summary>
	public void Photo() {
		
		Simulation.Functions_inst.teleportingTasks();
		
        Simulation._boat.rigidbody.isKinematic = true;
		
		Simulation._destination_port = 2;
		Simulation._current_port = -1;
		Simulation._inMission = false;
		
		// pos
        Simulation._boat.transform.position = new Vector3(1573, 0.17f, 660);
        Simulation._boat.transform.localRotation = Quaternion.Euler(0, -91, 0);
		
	    //camera
        Simulation._camera.transform.position = Simulation._boat.transform.TransformPoint(0, 4, -30);
        Simulation._camera.transform.LookAt(Simulation._boat.transform.position);

		resetMissionAreas();
        Simulation.Functions_inst.disableMissionObject();
		
        // Must follow resetMissionAreas, which sets every controller to -1 and would otherwise
        // undo this id.
        m_controller = GameObject.Find("MissionArea1").GetComponent<MissionController>();
        m_controller.mission_id = 0;
		
		Simulation._player_time_remaining = 1400;

		Simulation.Countdown_inst.startTimer();

        Simulation._boat.rigidbody.isKinematic = false;
		
	}
	
	/// <summary>
	/// Same as Photo except for mission id 3.
	/// </summary>
	public void Storm() {
		
		Simulation.Functions_inst.teleportingTasks();
		
        Simulation._boat.rigidbody.isKinematic = true;
		
		Simulation._destination_port = 2;
		Simulation._current_port = -1;
		Simulation._inMission = false;
		
		// pos
        Simulation._boat.transform.position = new Vector3(1573, 0.17f, 660);
        Simulation._boat.transform.localRotation = Quaternion.Euler(0, -91, 0);
		
	    //camera
        Simulation._camera.transform.position = Simulation._boat.transform.TransformPoint(0, 4, -30);
        Simulation._camera.transform.LookAt(Simulation._boat.transform.position);

		resetMissionAreas();
        Simulation.Functions_inst.disableMissionObject();
		
        m_controller = GameObject.Find("MissionArea1").GetComponent<MissionController>();
        m_controller.mission_id = 3;
		
		Simulation._player_time_remaining = 1400;

		Simulation.Countdown_inst.startTimer();

        Simulation._boat.rigidbody.isKinematic = false;
		
	}
	
	/// <summary>
	/// Same as Photo except for mission id 2.
	/// </summary>
	public void Rescue() {
		
		Simulation.Functions_inst.teleportingTasks();
		
        Simulation._boat.rigidbody.isKinematic = true;
		
		Simulation._destination_port = 2;
		Simulation._current_port = -1;
		Simulation._inMission = false;
		
		// pos
        Simulation._boat.transform.position = new Vector3(1573, 0.17f, 660);
        Simulation._boat.transform.localRotation = Quaternion.Euler(0, -91, 0);
		
	    //camera
        Simulation._camera.transform.position = Simulation._boat.transform.TransformPoint(0, 4, -30);
        Simulation._camera.transform.LookAt(Simulation._boat.transform.position);

		resetMissionAreas();
        Simulation.Functions_inst.disableMissionObject();
		
        m_controller = GameObject.Find("MissionArea1").GetComponent<MissionController>();
        m_controller.mission_id = 2;
		
		Simulation._player_time_remaining = 1400;

		Simulation.Countdown_inst.startTimer();

        Simulation._boat.rigidbody.isKinematic = false;
		
	}
	
	/// <summary>
	/// The boat faces rotation 0, camera 3 is selected and time is set to 1400 before one frame is
	/// yielded; the mission areas, mission id 1 and the countdown follow on the next frame, with
	/// the boat kinematic across that frame.
	/// </summary>
	public IEnumerator cruiseShip() {
		
		Simulation.Functions_inst.teleportingTasks();
		
        Simulation._boat.rigidbody.isKinematic = true;
		
		Simulation._destination_port = 2;
		Simulation._current_port = -1;
		Simulation._inMission = false;
		
		// pos
        Simulation._boat.transform.position = new Vector3(1573, 0.17f, 660);
        Simulation._boat.transform.localRotation = Quaternion.Euler(0, 0, 0);
		
	    //camera
        Simulation._camera.transform.position = Simulation._boat.transform.TransformPoint(0, 4, -30);
        Simulation._camera.transform.LookAt(Simulation._boat.transform.position);
        Simulation._player_time_remaining = 1400;
        Cameras.SelectCamera(3);

        yield return null;

		resetMissionAreas();
        Simulation.Functions_inst.disableMissionObject();
		
        m_controller = GameObject.Find("MissionArea1").GetComponent<MissionController>();
        m_controller.mission_id = 1;
		
		Simulation.Countdown_inst.startTimer();

        Simulation._boat.rigidbody.isKinematic = false;
		
	}
	
	/// <summary>
	/// Moves the boat to (1100, 0.17, 280) with no destination, no mission id and no countdown
	/// start; _inMission is left as it was.
	/// </summary>
	public void pirates() {
		
		Simulation.Functions_inst.teleportingTasks();
		
        Simulation._boat.rigidbody.isKinematic = true;
		
		Simulation._destination_port = -1;
		Simulation._current_port = -1;
		
		Simulation._player_time_remaining = -999;
		
		resetMissionAreas();
        Simulation.Functions_inst.disableMissionObject();
		
		// pos
        Simulation._boat.transform.position = new Vector3(1100, 0.17f, 280);
        Simulation._boat.transform.localRotation = Quaternion.Euler(0, 0, 0);
		
	    //camera
        Simulation._camera.transform.position = Simulation._boat.transform.TransformPoint(0, 4, -30);
        Simulation._camera.transform.LookAt(Simulation._boat.transform.position);

        Simulation._boat.rigidbody.isKinematic = false;
		
	}
	
	/// <summary>
	/// Same as pirates, with the boat at (2684, 0.17, 2003).
	/// </summary>
	public void pirates2() {
		
		Simulation.Functions_inst.teleportingTasks();
		
        Simulation._boat.rigidbody.isKinematic = true;
		
		Simulation._destination_port = -1;
		Simulation._current_port = -1;
		
		Simulation._player_time_remaining = -999;
		
		resetMissionAreas();
        Simulation.Functions_inst.disableMissionObject();
		
		// pos
        Simulation._boat.transform.position = new Vector3(2684, 0.17f, 2003);
        Simulation._boat.transform.localRotation = Quaternion.Euler(0, 0, 0);
		
	    //camera
        Simulation._camera.transform.position = Simulation._boat.transform.TransformPoint(0, 4, -30);
        Simulation._camera.transform.LookAt(Simulation._boat.transform.position);

        Simulation._boat.rigidbody.isKinematic = false;
		
	}
	
	/// <summary>
	/// Copies the Tourist child found under the selected passenger's parent onto a random spawn
	/// point, parents it to the boat and plays the spawn's animation. Needs at least one entry in
	/// _touristSpawns: with none, Random.Range(0, 0) gives 0 and the index throws.
	/// </summary>
	public void getTouristOnBoard() {
		
		Transform touristPrefab = Simulation._selectedPassenger.transform.parent.Find("Tourist");
		
        // Int Random.Range excludes Count, so with a non-empty list the index is always a valid
        // spawn.
        Simulation._touristSpawnId = Random.Range(0, Simulation._touristSpawns.Count);
		
        string animId = Simulation._touristSpawns[Simulation._touristSpawnId].GetComponent<TouristAnimation>().animId;
		
        Simulation._tourist = Instantiate(touristPrefab.gameObject, Simulation._touristSpawns[Simulation._touristSpawnId].position, Simulation._touristSpawns[Simulation._touristSpawnId].rotation) as GameObject;
        Simulation._tourist.transform.parent = Simulation._boat.transform;
		
        // Only the root object's layer is set; its children keep their own layers.
        Simulation._tourist.layer = LayerMask.NameToLayer("MyBoat");
		
		// Fixing the tags and layers
        Simulation._tourist.active = false;
        Simulation._tourist.active = true;
		
		// Tourist Animation
        Simulation._tourist.GetComponentInChildren<Animation>().Play(animId, PlayMode.StopAll);
		
	}
	
	/// <summary>
	/// Docking setup: destination port 23, _inMission true, boat at (890, 0.17, 3350), camera 3 and
	/// 800 time; unlike the mission setups, no controller gets an id after resetMissionAreas.
	/// </summary>
	public void Dock_() {
		
		Simulation.Functions_inst.teleportingTasks();
		
        Simulation._boat.rigidbody.isKinematic = true;
		
		Simulation._destination_port = 23;
		Simulation._current_port = -1;
		Simulation._inMission = true;
		
		resetMissionAreas();
        Simulation.Functions_inst.disableMissionObject();
		
		// pos
        Simulation._boat.transform.position = new Vector3(890, 0.17f, 3350);
		
        Simulation._boat.transform.localRotation = Quaternion.Euler(0, 0, 0);
		
	    //camera
        Simulation._camera.transform.position = Simulation._boat.transform.TransformPoint(0, 4, -30);
        Simulation._camera.transform.LookAt(Simulation._boat.transform.position);
        Cameras.SelectCamera(3);
        Simulation._player_time_remaining = 800;

		Simulation.Countdown_inst.startTimer();

        Simulation._boat.rigidbody.isKinematic = false;
		
	}
	
	/// <summary>
	/// Like Dock_, but skips teleportingTasks, uses destination port 3 and places the boat at
	/// (-544.18, 0.17, -581).
	/// </summary>
	public void Dock_NoDestination() {
		
        Simulation._boat.rigidbody.isKinematic = true;
		
		Simulation._destination_port = 3;
		Simulation._current_port = -1;
		Simulation._inMission = true;
		
		resetMissionAreas();
        Simulation.Functions_inst.disableMissionObject();
		
		// pos
        Simulation._boat.transform.position = new Vector3(-544.18f, 0.17f, -581);

        Simulation._boat.transform.localRotation = Quaternion.Euler(0, 0, 0);
		
	    //camera
        Simulation._camera.transform.position = Simulation._boat.transform.TransformPoint(0, 4, -30);
        Simulation._camera.transform.LookAt(Simulation._boat.transform.position);
        Cameras.SelectCamera(3);
        Simulation._player_time_remaining = 800;

		Simulation.Countdown_inst.startTimer();

        Simulation._boat.rigidbody.isKinematic = false;
		
	}
	
	public void resetMissionAreas() {
		
		// FindObjectsOfType returns only active loaded objects, so controllers on inactive objects
		// keep their mission_id.
		MissionController[] _missionAreaControllers = FindObjectsOfType(typeof(MissionController)) as MissionController[];
		foreach (MissionController _missionAreaController in _missionAreaControllers)
		{
			_missionAreaController.mission_id = -1;
		}
		
	}
	
}
