/*
 * Sets up one play session of a boat game and holds almost all of its shared state in static
 * fields that other components read and write. Awake runs in a fixed order: it picks the camera
 * for the chosen style, fills the constant tables, finds the manager components and scene objects,
 * and then either restores a saved game or seeds a new one. After that it starts coroutines that
 * read the boat catalogue, spawn the player's boat from a downloaded asset bundle and load the
 * area bundles. StartTheGame waits for all of this before it reveals the scene. SetBoatAsPlayer
 * turns a boat object into the player's controllable boat, and OnApplicationQuit releases the
 * download and the boat bundle.
 */
using UnityEngine;
using System.Collections;

using System;
using System.IO;
using System.Collections.Generic;

[System.Serializable]
public class Simulation : MonoBehaviour {

    public static GameObject _camera;

    public static Camera _camera_inner;

    /// <summary>
    /// Index passed to Cameras.SelectCamera; -1 means none chosen yet, and SetBoatAsPlayer then
    /// picks 3 and stores it.
    /// </summary>
    public static int _cameraIndex;

    public static GameObject _cameraMap;

    public static GameObject _cameraStats;

    public static GameObject _boat;

    public static GameObject _water;

    /// <summary>
    /// Bundle of the player's current boat, kept loaded until OnApplicationQuit unloads it.
    /// </summary>
    public static AssetBundle _currentBoatBundle;
    public static AssetBundle _missionAreas;
    public static AssetBundle _pirateAreas;
    public static AssetBundle _serviceAreas;
    public static AssetBundle _npcAreas;

    public static GameObject _tutorial;
    public static GameObject _throttle;
    public static GameObject _throttleHandle;
    public static GameObject _throttleBase;
    public static GameObject _winch;
    public static GameObject _winchBase;
    public static Transform _boatCameraSpawn;
    public static GameObject _skipper;
    public static GameObject _mainsail;
    public static GameObject _radar;
    public static GameObject _dive;
    public static GameObject _timer;
    public static GameObject _cruiseShip;
    public static GameObject _caustics;
    public static GameObject _mapSignControl;
    public static GameObject _mapObjects;
    public static GameObject _mapMoverObjects;
    public static GameObject _selectBoat;
    public static Transform _hero_spawn_point;
    public static Transform _missionCollider;
    public static Transform _missionSpawner;
    public static GameObject _wakeObject;
    public static GameObject _windZoneCalm;
    public static GameObject _windZoneStorm;
    public static GameObject _parkingZone;
    public static GameObject _mission0;
    public static GameObject _mission1;
    public static GameObject _mission2;
    public static GameObject _mission3;
    public static GameObject _swimGroup;

    /// <summary>
    /// Request for the boat catalogue text. ReadBoatsIntoArray sets it back to null when parsing
    /// ends, and updateTouristBoatOwned waits for that null.
    /// </summary>
    private WWW boat_typesWWW;

    /// <summary>
    /// When true, no saved game is loaded, the boat already tagged "Boat" in the scene is used
    /// instead of a downloaded one, and its position is left as it is.
    /// </summary>
    public bool simulate;

	/// <summary>
	/// The order matters: _totalPorts must be set before InitConstantArrays sizes the port arrays,
	/// the managers must be found before the load or new-game branch calls them, and the scene
	/// objects must be found before the boat coroutines use them.
	/// </summary>
	public void Awake(){


		// Runs first so that _camera and _camera_inner exist before anything else uses them.
		activateCamera(StartGame._game_style);

		// Default water settings
		Ocean.renderReflection = true;
  		Ocean.renderRefraction = true;
  		Ocean.renderUnderwaterRefraction = true;
		Ocean.renderUnderwater = true;
		Ocean.renderWaterDepth = true;

		// Fixed water settings are applied on every scene load, whether the game is new or saved.
		Ocean.waterDirtyness = 0.02f;

        _totalPorts = 52;

        //Init arrays of constant data
        InitConstantArrays();

		// Each manager lookup logs a message when the component is missing and continues. Later
		// calls on a missing manager would then find a null reference.
		Functions_inst = Functions.FindObjectOfType(typeof(Functions)) as Functions;
		if (Functions_inst == null) {
            Debug.Log("Functions not found");
        }

		// Messages start disabled. StartTheGame enables them only when the tutorial is not
		// running.
		Messages_inst = Messages.FindObjectOfType(typeof(Messages)) as Messages;
		if (Messages_inst == null)
			Debug.Log ("Messages not found");
		else
			Messages_inst.enabled = false;

		PopUp_inst = PopUp.FindObjectOfType(typeof(PopUp)) as PopUp;
		if (PopUp_inst == null)
			Debug.Log ("PopUp not found");

		// The fade-in begins right away. StartTheGame starts the matching fade-out once loading is
		// done.
		Fader_inst = FadeInOut.FindObjectOfType(typeof(FadeInOut)) as FadeInOut;
		if (Fader_inst == null)
			Debug.Log ("FadeInOut not found");
		else
			Fader_inst.FadeInStart ();

        Countdown_inst = CountdownTimer.FindObjectOfType(typeof(CountdownTimer)) as CountdownTimer;
        if (Countdown_inst == null)
            Debug.Log("CountdownTimer not found");

		// Each of the four bid panels is found and then hidden, so they start closed.
		BIDProperty_inst = BID_Property.FindObjectOfType(typeof(BID_Property)) as BID_Property;
		if (BIDProperty_inst == null)
			Debug.Log ("BID_Property not found");
		else
			BIDProperty_inst.gameObject.active = false;

		BIDPassenger_inst = BID_Passenger.FindObjectOfType(typeof(BID_Passenger)) as BID_Passenger;
		if (BIDPassenger_inst == null)
			Debug.Log ("BID_Passenger not found");
		else
			BIDPassenger_inst.gameObject.active = false;

		BIDBoat_inst = BID_Boat.FindObjectOfType(typeof(BID_Boat)) as BID_Boat;
		if (BIDBoat_inst == null)
			Debug.Log ("BID_Boat not found");
		else
			BIDBoat_inst.gameObject.active = false;

		BIDOther_inst = BID_Other.FindObjectOfType(typeof(BID_Other)) as BID_Other;
		if (BIDOther_inst == null)
			Debug.Log ("BID_Other not found");
		else
			BIDOther_inst.gameObject.active = false;

		HUDTop_inst = HUD_top.FindObjectOfType(typeof(HUD_top)) as HUD_top;
		if (HUDTop_inst == null)
			Debug.Log ("Top HUD not found");

		KeyPress_inst = KeyPressControl.FindObjectOfType(typeof(KeyPressControl)) as KeyPressControl;
		if (KeyPress_inst == null)
			Debug.Log ("KeyPressControl not found");

        HighScore_inst = HighScore.FindObjectOfType(typeof(HighScore)) as HighScore;
        if (HighScore_inst == null)
            Debug.Log("HighScore not found");

        DockingMode_inst = DockingMode.FindObjectOfType(typeof(DockingMode)) as DockingMode;
        if (DockingMode_inst == null)
            Debug.Log("DockingMode not found");

		Properties_inst = Properties.FindObjectOfType(typeof(Properties)) as Properties;
		if (Properties_inst == null)
			Debug.Log ("Properties not found");

		Treasure_inst = Treasure.FindObjectOfType(typeof(Treasure)) as Treasure;
		if (Treasure_inst == null)
			Debug.Log ("Treasure not found");

		CameraPreview_inst = CameraPreview.FindObjectOfType(typeof(CameraPreview)) as CameraPreview;
		if (CameraPreview_inst == null)
			Debug.Log ("CameraPreview not found");

		Pause_inst = Pause.FindObjectOfType(typeof(Pause)) as Pause;
		if (Pause_inst == null)
			Debug.Log ("Pause not found");

        MapSignControl_inst = MapSignControl.FindObjectOfType(typeof(MapSignControl)) as MapSignControl;
        if (MapSignControl_inst == null)
            Debug.Log("MapSignControl not found");

		RainDrops_inst = RainDrops.FindObjectOfType(typeof(RainDrops)) as RainDrops;
		if (RainDrops_inst == null)
			Debug.Log ("RainDrops not found");

        Performance_inst = PerformanceInGame.FindObjectOfType(typeof(PerformanceInGame)) as PerformanceInGame;
        if (Performance_inst == null)
            Debug.Log("PerformanceInGame not found");

        TimeOfDay_inst = TimeOfDay.FindObjectOfType(typeof(TimeOfDay)) as TimeOfDay;
        if (TimeOfDay_inst == null)
            Debug.Log("TimeOfDay not found");

        Ranking_inst = Ranking.FindObjectOfType(typeof(Ranking)) as Ranking;
        if (Ranking_inst == null)
            Debug.Log("Ranking not found");

        // Only a first-time start skips the stored "Player Level" and turns on tutorial mode. The
        // new-game branch below also forces tutorial mode on.
        _tutorial_mode = false;
        if (StartGame._firstTime) {
            _player_tutorial_level = "";
            _tutorial_mode = true;
        }
        else {
            _player_tutorial_level = PlayerPrefs.GetString("Player Level");
        }

        // Returning from the menu and loading a saved game take the same steps. Both need
        // _new_game and simulate to be false, so simulate always ends up in the new-game branch.
        if (StartGame._backFromGame && !StartGame._new_game && !simulate) {

			Functions_inst.GetPrefs ();

			Debug.Log ("SIMULATION. Back from menu");

			InitArraysFromLoaded ();

            // -999 is the value meaning "no timed task". Only another value restarts the
            // countdown.
            if (_player_time_remaining != -999)
                Countdown_inst.startTimer();

		}
		else
		if (!StartGame._new_game && !simulate) {

			// A saved game that was not reached by returning from the menu.
			Functions_inst.GetPrefs ();

			Debug.Log ("SIMULATION. Loaded existing game");

			InitArraysFromLoaded ();

            if (_player_time_remaining != -999)
                Countdown_inst.startTimer();
		}
		else {

			// New-game defaults. _player_reputation is set here before InitArraysFirstTime, which
			// copies it into the last slot of _old_captains.
			Debug.Log ("SIMULATION. New game");

            _tutorial_mode = true;

			TimeOfDay._TimeOfDay_Hour = 10;

			TimeOfDay._weather = 0;
            _player_money = "4000";
            _player_reputation = 40;

            // A new boat starts at the Functions.WholeBoat value, and the timer is off.
            _player_damage = Functions.WholeBoat;
            _player_time_remaining = -999;

            // Starting pose of the boat. InstantiateBoatAsPlayer places the downloaded boat here.
            _player_position = new Vector3(-533.0f, 0.17f, 1552.0f);
            _player_rotation = Quaternion.Euler(0, 132, 0);

            _player_missions_completed = "0/0";
            _player_journeys_completed = "0/0";

			_divingGear = 300;
			_liferings = 15;
			_cameraFilm = 18;

            CountdownTimer._Timer_text = "";

            // Name of the asset bundle that InstantiateBoatAsPlayer downloads.
            _player_boat = StartGame.str_startBoat;
            _boat_type = 0;
            _throttle_mode = 0;

            _dayNum = 1;
            // -1 means no current or destination port.
            _current_port = -1;
            _destination_port = -1;

            _treasureStoriesIndex = -1;
            // -1 means no tourist on board, so SetBoatAsPlayer spawns none. Otherwise it indexes
            // _touristSpawns.
            _touristSpawnId = -1;

            _touristPrefab = "";

            // -1 lets SetBoatAsPlayer choose the default camera 3.
            _cameraIndex = -1;

            _captainAdvices = 20;

			_currentMessage = "";
			_b_anchor = 0;

			// Must run after _player_reputation is set above.
			InitArraysFirstTime ();
		}

		// These session modes and temporary selections are reset on every load, whatever branch
		// ran above.
		_zonesLoading = 0;
		_disableSpawners = false;
		_mode_sailing = true;
		_mode_port = false;
		_mode_docking = false;
		_mode_menu = false;
		_mode_cruise = false;
		_mode_rescue = false;
		_mode_storm = false;
		_mode_dive = false;
		_mode_preview = false;
		_mode_photo = false;
		_mode_pirate = false;
		_mode_treasure = false;
		_mode_buyBoat = false;
		_b_radar = 0;
		_b_dive = 0;
		_b_info = 0;
		_target_speed = 0f;
		_current_speed = 0f;
		_missionItems = 0;
		_missionTaskCost = 0;
		_selectedDock = null;
		_selectedCameraPos = null;
		_selectedPassenger = null;
		_tourist = null;
		_nearCoast = true;
		// -1 means no distance is known yet.
		_distanceToDestination = -1;
		_hudTopPos = 16;
		_treasurePosition = Vector3.zero;
		// The integer form of Random.Range leaves out the upper bound, so this is 3 to 7.
		_treasureTimes = UnityEngine.Random.Range(3, 8);

		_swimmer = null;
		_missionId = -1;
		_inMission = false;

		_boat_idx = 1;

		// Ocean
		_water = GameObject.FindWithTag("Water");
		// Each scene object below is looked up by tag or name and only logged if it is missing.
		// Several are switched off so that they start hidden.
		if (_water == null)
			Debug.Log ("Ocean not found");

		// Tutorial
		_tutorial = GameObject.Find("Tutorial");
		if (_tutorial == null)
			Debug.Log ("Tutorial not found");
		else
			_tutorial.active = false;

		// Winch
		_winch = GameObject.FindWithTag("Winch");
		if (_winch == null)
			Debug.Log ("Winch not found");

		// Winch-Base
		_winchBase = GameObject.Find("Winch-Base");
		if (_winchBase == null)
			Debug.Log ("WinchBase not found");

		// Throttle-Handle
		_throttleHandle = GameObject.FindWithTag("Throttle-Handle");
		if (_throttleHandle == null)
			Debug.Log ("Throttle-Handle not found");

		// Throttle-Base
		_throttleBase = GameObject.FindWithTag("Throttle-Base");
		if (_throttleBase == null)
			Debug.Log ("Throttle-Base not found");

		// Throttle
		_throttle = GameObject.FindWithTag("Throttle");
		if (_throttle == null)
			Debug.Log ("Throttle not found");

		// Camera Map
		_cameraMap = GameObject.Find("CameraMap");
		if (_cameraMap == null)
			Debug.Log ("Camera Map not found");

		// Camera Stats
		_cameraStats = GameObject.Find("CameraStats");
		if (_cameraStats == null)
			Debug.Log ("Camera Stats not found");
		else
			_cameraStats.active = false;

		// CruiseShip
		_cruiseShip = GameObject.FindWithTag("CruiseShip");
		if (_cruiseShip == null)
			Debug.Log ("Cruise Ship not found");

		// MapSignControl
		_mapSignControl = GameObject.FindWithTag("MapSignControl");
		if (_mapSignControl == null)
			Debug.Log ("MapSignControl not found");

		// Map
		_mapObjects = GameObject.FindWithTag("Map");
		// The map and mover groups are deactivated together with all their children.
		if (_mapObjects != null)
			_mapObjects.SetActiveRecursively(false);
		else
			Debug.Log ("@Map not found");

		// Map-Mover
		_mapMoverObjects = GameObject.FindWithTag("Mover");
		if (_mapMoverObjects != null)
			_mapMoverObjects.SetActiveRecursively(false);
		else
			Debug.Log ("@Map-Mover not found");

		// Wake
		_wakeObject = GameObject.FindWithTag("Wake1");
		if (_wakeObject == null)
			Debug.Log ("BoatWake not found");

		// SelectBoat
		_selectBoat = GameObject.FindWithTag("SelectBoat");
		if (_selectBoat != null)
			_selectBoat.SetActiveRecursively(false);
		else
			Debug.Log ("@BOAT SELECTION not found");

        // Timer
        _timer = GameObject.FindWithTag("Timer");
        if (_timer == null)
            Debug.Log("Timer not found");

		// Radar
		_radar = GameObject.FindWithTag("Radar");
		if (_radar != null)
			_radar.active = false;
		else
			Debug.Log ("Radar not found");

		// Dive
		_dive = GameObject.FindWithTag("Dive");
		if (_dive != null)
			_dive.active = false;
		else
			Debug.Log ("Dive not found");

		// WindZone
		_windZoneCalm = GameObject.FindWithTag("WindZoneCalm");
		// The calm wind zone starts on and the storm zone starts off.
		if (_windZoneCalm != null)
			_windZoneCalm.active = true;
		else
			Debug.Log ("WindZoneCalm not found");

		_windZoneStorm = GameObject.FindWithTag("WindZoneStorm");
		if (_windZoneStorm != null)
			_windZoneStorm.active = false;
		else
			Debug.Log ("WindZoneStorm not found");

		// ParkingZone
		_parkingZone = GameObject.FindWithTag("ParkingZone");
		if (_parkingZone == null)
			Debug.Log ("ParkingZone not found");

		// Caustics
		_caustics = GameObject.FindWithTag("Caustics");
		if (_caustics != null)
			_caustics.active = false;
		else
			Debug.Log ("Caustics not found");

		// SwimGroup
		_swimGroup = GameObject.FindWithTag("SwimGroup");

		// Mission0
		_mission0 = GameObject.FindWithTag("Mission0");
		if (_mission0 != null)
			_mission0.active = false;
		else
			Debug.Log ("_mission0 not found");

		// Mission1
		_mission1 = GameObject.FindWithTag("Mission1");
		if (_mission1 != null)
			_mission1.active = false;
		else
			Debug.Log ("_mission1 not found");
		
		// Mission2
		_mission2 = GameObject.FindWithTag("Mission2");
		if (_mission2 != null)
			_mission2.active = false;
		else
			Debug.Log ("_mission2 not found");

		_mission3 = GameObject.FindWithTag("Mission3");
		if (_mission3 != null)
			_mission3.active = false;
		else
			Debug.Log ("_mission3 not found");

		// Every MissionController in the scene starts with no mission assigned.
		MissionController[] missionControllers = (MissionController[]) MissionController.FindObjectsOfType(typeof(MissionController));
		foreach(MissionController mc in missionControllers){
			mc.mission_id = -1;
		}

		// MONEY COUNT sound
		_moneycount_snd = GameObject.Find("Sound-MoneyCount");
		if (_moneycount_snd == null)
			Debug.Log ("Sound-MoneyCount not found");

		// CRASH sounds
		_collision_snd = GameObject.Find("Sound-Collision");
		if (_collision_snd == null)
			Debug.Log ("Sound-Collision not found");

		// DING sound
		_ding_snd = GameObject.Find("Sound-Ding");
		if (_ding_snd == null)
			Debug.Log ("Sound-Ding not found");
		// CLICK sound
		_click_snd = GameObject.Find("Sound-Click");
		if (_click_snd == null)
			Debug.Log ("Sound-Click not found");
		// ZOOM sound
		_zoom_snd = GameObject.Find("Sound-Zoom");
		if (_zoom_snd == null)
			Debug.Log ("Sound-Zoom not found");

        // CrashLow sounds
        _crashLow_snd = GameObject.Find("Sound-CrashLow");
        if (_crashLow_snd == null)
            Debug.Log("Sound-CrashLow not found");

        // CrashSoft sounds
        _crashSoft_snd = GameObject.Find("Sound-CrashSoft");
        if (_crashSoft_snd == null)
            Debug.Log("Sound-CrashSoft not found");

        // CrashMedium sounds
        _crashMedium_snd = GameObject.Find("Sound-CrashMedium");
        if (_crashMedium_snd == null)
            Debug.Log("Sound-CrashMedium not found");

        // CrashHard sounds
        _crashHard_snd = GameObject.Find("Sound-CrashHard");
        if (_crashHard_snd == null)
            Debug.Log("Sound-CrashHard not found");

		_port_music = GameObject.Find("Music-Port");
		if (_port_music == null)
			Debug.Log ("Music-Port not found");

		_chase_music = GameObject.Find("Music-Chase");
		if (_chase_music == null)
			Debug.Log ("Music-Chase not found");

        _under_snd = GameObject.Find("Sound-Underwater");
        if (_under_snd == null)
            Debug.Log("Sound-Underwater not found");
            
	// INSTANTIATE MY BOAT
    StartCoroutine(ReadBoatsIntoArray());
    // ReadBoatsIntoArray runs up to its first yield inside this call, so boat_typesWWW is already
    // set when updateTouristBoatOwned starts waiting on it.
    if (!simulate)
        StartCoroutine(InstantiateBoatAsPlayer());
    else {
        _boat = GameObject.FindWithTag("Boat");
        if (_boat == null)
            Debug.Log("Boat not found");
        // In simulate mode the boat keeps its current scene pose, because SetBoatAsPlayer skips
        // repositioning when simulate is true.
        SetBoatAsPlayer(_boat, _boat.transform.position, _boat.transform.rotation);
    }
    StartCoroutine(updateTouristBoatOwned());

    // The four area bundles load in coroutines owned by Functions_inst, so they do not stop if
    // this component does.
    Functions_inst.StartCoroutine(Functions_inst.loadArea("MISSIONAREAS"));
    Functions_inst.StartCoroutine(Functions_inst.loadArea("PIRATEAREAS"));
    Functions_inst.StartCoroutine(Functions_inst.loadArea("SERVICEAREAS"));
    Functions_inst.StartCoroutine(Functions_inst.loadArea("NPCAREAS"));

            Resources.UnloadUnusedAssets();

    Functions_inst.setControls();
    // Runs last so that its loading wait covers every coroutine started above.
    StartCoroutine(StartTheGame());
    }

    /// <summary>
    /// After a fixed two-second delay, it polls each frame until _zonesLoading is zero, which Awake
    /// reset before the area loads started. Then it clears the start flags, sets up the lighting
    /// and fades out.
    /// </summary>
    public IEnumerator StartTheGame() {

        yield return new WaitForSeconds(2);

		while (_zonesLoading != 0)
			yield return null;

        // Clearing these flags means later loads of this scene take the saved-game path and skip
        // tutorial mode.
        StartGame._firstTime = false;
        StartGame._backFromGame = false;

        // Set Light probes
        TimeOfDay_inst.SetLightMapsAtLoad();

        Fader_inst.StartCoroutine(Fader_inst.FadeOutStart());

        // In tutorial mode the tutorial object appears two seconds after the fade-out starts.
        // Otherwise the messages that Awake disabled are turned back on.
        if (_tutorial_mode)
        {
            yield return new WaitForSeconds(2);

            _tutorial.active = true;
        }
        else {
            Messages_inst.enabled = true;
        }

        yield break;
    }

    public static int _destination_port;
    public static int _current_port;

    public static int _distanceToDestination;

    public static int _totalPorts;

    public static int _dayNum;
    public static int _captainAdvices;
    public static int _player_damage;
    public static int _liferings;
    public static int _cameraFilm;
    public static int _divingGear;
    public static string _touristPrefab;
    public static int _touristSpawnId;

    /// <summary>
    /// Awake resets this to 0, and StartTheGame will not finish until it is 0 again.
    /// </summary>
    public static int _zonesLoading;
    public static bool _disableSpawners;
    public static bool _mode_sailing;
    public static bool _mode_docking;
    public static bool _mode_port;
    public static bool _mode_photo;
    public static bool _mode_rescue;
    public static bool _mode_menu;
    public static bool _mode_cruise;
    public static bool _mode_storm;
    public static bool _mode_pirate;
    public static bool _mode_treasure;
    public static bool _mode_dive;
    public static bool _mode_preview;
    public static bool _mode_buyBoat;
    /// <summary>
    /// The _b_ fields are int flags. Only _b_anchor is set solely in the new-game branch, while the
    /// others are reset on every load.
    /// </summary>
    public static int _b_anchor;
    public static int _b_radar;
    public static int _b_dive;
    public static int _b_info;

    public static float _max_speed;
    public static float _drag_force;
    public static float _target_speed;
    public static float _current_speed;
    public static int _throttle_mode;
    public static Vector3 _waterPosTrack1;
    public static Vector3 _waterPosTrack2;

    public static GameObject _selectedPassenger;
    public static GameObject _tourist;
    public static GameObject _selectedDock;
    public static GameObject _selectedCameraPos;
    public static bool _nearCoast;

    public static string _current_date;

    public static int _hudTopPos;
    public static string _currentMessage;

    /// <summary>
    /// Set to 1 on every load.
    /// </summary>
    public static int _boat_idx;

    public static string _player_boat;
    public static int _boat_type;
    public static Vector3 _player_position;
    public static Quaternion _player_rotation;
    /// <summary>
    /// Money is kept as a string; a new game starts with "4000".
    /// </summary>
    public static string _player_money;
    public static string _player_missions_completed;
    /// <summary>
    /// Stored as "done/total" strings, starting at "0/0".
    /// </summary>
    public static string _player_journeys_completed;
    public static int _player_reputation;
    /// <summary>
    /// -999 means no timed task is running.
    /// </summary>
    public static int _player_time_remaining;

    public static bool _tutorial_mode;
    public static string _player_tutorial_level;

    public static string _ownedProperties;

    public static string _increaseByTownStr;
    public static string _increaseBySimilarStr;

    public static int _treasureTimes;
    public static Vector3 _treasurePosition;
    public static int _treasureStoriesIndex;
    public static int _treasureMoney;
    public static Vector2 _targetTreasure;


    public static bool _spawnerCollided;

    // Missions
    public static int _missionId;
    public static bool _inMission;
    public static int _missionItems;
    public static int _missionTaskCost;

    // NPC lost at sea
    public static GameObject _swimmer;

    public static int _bid_earnings;

    // SFX
    public static GameObject _moneycount_snd;
    public static GameObject _collision_snd;
    public static GameObject _ding_snd;
    public static GameObject _click_snd;
    public static GameObject _zoom_snd;
    public static GameObject _port_music;
    public static GameObject _chase_music;
    public static GameObject _under_snd;
    public static GameObject _crashLow_snd;
    public static GameObject _crashSoft_snd;
    public static GameObject _crashMedium_snd;
    public static GameObject _crashHard_snd;

    // MANAGERS
    public static Functions Functions_inst;
    public static Messages Messages_inst;
    public static PopUp PopUp_inst;
    public static FadeInOut Fader_inst;
    public static CountdownTimer Countdown_inst;
    public static BID_Property BIDProperty_inst;
    public static BID_Passenger BIDPassenger_inst;
    public static BID_Boat BIDBoat_inst;
    public static BID_Other BIDOther_inst;
    public static HUD_top HUDTop_inst;
    public static KeyPressControl KeyPress_inst;
    public static HighScore HighScore_inst;
    public static DockingMode DockingMode_inst;
    public static Properties Properties_inst;
    public static Treasure Treasure_inst;
    public static CameraPreview CameraPreview_inst;
    public static Pause Pause_inst;
    public static MapSignControl MapSignControl_inst;
    public static RainDrops RainDrops_inst;
    public static PerformanceInGame Performance_inst;
    public static TimeOfDay TimeOfDay_inst;
    public static Ranking Ranking_inst;

    /// <summary>
    /// Port tables share one index from 0 to _totalPorts-1, so _ports[i], _portsPosition[i] and
    /// _portsReputation[i] all describe the same port.
    /// </summary>
    public static string[] _ports;
    public static Vector2[] _portsPosition;
    public static int[] _portsReputation;

    public static string[] _properties;
    /// <summary>
    /// Indexed by property type, with the same order as _properties.
    /// </summary>
    public static int[] _propertiesCost;
    public static int[] _propertiesRentCost;
    public static int[] _propertiesSimilarOwned;

    /// <summary>
    /// Parallel lists: entry i of each list describes the same owned property, so adding to or
    /// removing from one list needs the same change in the others.
    /// </summary>
    public static List<int> _ownedPropertyIds;
    public static List<int> _ownedBuyPrices;
    public static List<int> _ownedPortIds;
    public static List<int> _ownedSalePrices;
    public static List<int> _ownedFileIds;

    /// <summary>
    /// Parallel lists describing each owned boat at the same index.
    /// </summary>
    public static List<string> _boatOwnedNames;
    public static List<int> _boatOwnedBuyPrices;
    public static List<int> _boatOwnedCosts;
    public static List<string> _boatOwnedTypes;

    public static string[] _boatPrefabs;
    public static string[] _touristPrefabs;

    public static string[] _npcPrefabs;
    public static int[] _npcSkippers;

    /// <summary>
    /// UnityScript arrays with a preset length: 4 missions and 9 captains.
    /// </summary>
    public static UnityScript.Lang.Array _missions;

    public static UnityScript.Lang.Array _captains;
    public static int[] _captainsRep;
    public static int[] _captainsProps;
    /// <summary>
    /// Ten entries: captains 0 to 8, then the player's reputation at index 9.
    /// </summary>
    public static int[] _old_captains;

    public static List<int> _bidders;

    /// <summary>
    /// Each Vector3 holds (port index, captain index, property type index) for one captain-owned
    /// property.
    /// </summary>
    public static List<Vector3> _portsCaptainsProperties;

    public static List<string> _boatType;
    public static List<string> _boatName;
    public static List<string> _boatDescr;
    /// <summary>
    /// Distinct boat types from the catalogue, excluding the starting boat. _boatTypesIdx holds, at
    /// the same index, the catalogue position of the first boat of that type.
    /// </summary>
    public static List<string> _boatTypes;
    public static List<int> _boatTypesIdx;
    /// <summary>
    /// Every descendant of the player boat named "TouristSpawn", in hierarchy order.
    /// _touristSpawnId indexes into this list.
    /// </summary>
    public static List<Transform> _touristSpawns;

    public static string[] _spotsAnimation1;
    public static string[] _spotsAnimation2;
    public static string[] _spotsAnimation3;
    public static string[] _spotsAnimation4;
    public static string[] _spotsAnimation5;

	/// <summary>
	/// Downloads the bundle named by _player_boat, instantiates its main asset at the saved pose
	/// and makes it the player's boat. On a download error, a missing bundle or a missing main
	/// asset, it logs and stops, so no boat is created and SetBoatAsPlayer is not called.
	/// </summary>
	public IEnumerator InstantiateBoatAsPlayer(){

        // For example, a boat named B gives the base URL followed by "B.assetbundle".
        string fullUrl = Functions_inst.GetBaseUrl() + _player_boat + ".assetbundle";

		// Start a download of the given URL
		download = new WWW (fullUrl);
		
		// Wait for download to complete
		yield return download;
		
		// Check if there is no error
		if (download.error != null)
		{
			// The request is released on failure as well, and download is cleared so that
			// OnApplicationQuit has nothing left to release.
			Debug.LogError(download.error);
			
			download.Dispose();
			download = null;
			
			yield break;
		}
		
		// The bundle is read before the request is disposed and stays in _currentBoatBundle, which
		// keeps it loaded.
		_currentBoatBundle = download.assetBundle; 
		
		// Dispose of WWW download
		download.Dispose();
		download = null;

		if (_currentBoatBundle != null) {

            GameObject go = _currentBoatBundle.mainAsset as GameObject;

            if (go != null)
                _boat = Instantiate(go, _player_position, _player_rotation) as GameObject;
            else {

                Debug.Log("Couldnt load mainAsset");

                yield break;
            }

        }
        else {
			Debug.Log( "Couldnt load resource" );
            _currentBoatBundle = null;
            yield break;
		}

        // _boat is set just above. SetBoatAsPlayer parents the skipper to _boat, not to its boat
        // argument, so both must be the same object.
        SetBoatAsPlayer(_boat, _player_position, _player_rotation);
	}

    /// <summary>
    /// Turns a boat object into the player's boat by enabling the control scripts and disabling the
    /// display ones, spawning the skipper and any tourist on board, and placing the boat and
    /// camera. In buy-boat mode the boat is left still and bobbing, and the camera is not moved.
    /// </summary>
    public void SetBoatAsPlayer(GameObject boat, Vector3 pos, Quaternion rot) {
		boat.tag = "Boat";
        boat.layer = 8;
		
		// Enable Boat Scripts
		boat.GetComponent<BoatValues>().enabled = true;

        // The boat's own BoatValues decides the control set, and the value is shared through
        // _boat_type. Type 1 gets the sail scripts.
        _boat_type = boat.GetComponent<BoatValues>().boatType;

		boat.GetComponent<MoveBoat>().enabled = true;

		// Enable Sailboat Scripts
		if (_boat_type == 1) {
			// Only type 1 boats get sail handling and navigation. Every other type uses MoveBoat
			// alone.
			boat.GetComponent<Sailboat>().enabled = true;
			boat.GetComponent<Navigate>().enabled = true;
		}

        // These scripts are for showcase or map boats, so the player's boat has them off.
        boat.GetComponent<BobbingBoat>().enabled = false;
        boat.GetComponent<SelfRotate>().enabled = false;
        boat.GetComponent<Map>().enabled = false;

        // While a boat is being bought, it bobs in place under kinematic physics with no engine
        // and no wake.
        if (_mode_buyBoat) {
            boat.GetComponent<MoveBoat>().enabled = false;
            boat.GetComponent<BobbingBoat>().enabled = true;
            boat.rigidbody.isKinematic = true;
            _wakeObject.SetActiveRecursively(false);
        }

		// HeroSpawnPoint
		_hero_spawn_point = boat.transform.Find("HeroSpawn").transform;
		if(_hero_spawn_point == null)
			Debug.Log ("HeroSpawn Point not found");

		// Skipper
        if (StartGame._player_hero == 1)
            _skipper = Instantiate(Resources.Load("hero/maleHero"), _hero_spawn_point.position, _hero_spawn_point.rotation) as GameObject;
        else
            _skipper = Instantiate(Resources.Load("hero/femaleHero"), _hero_spawn_point.position, _hero_spawn_point.rotation) as GameObject;
        
		// The skipper follows the boat and is moved to the "MyBoat" layer together with all its
		// children.
		_skipper.transform.parent = _boat.transform;
		_skipper.tag = "skipper";
		Functions_inst.SetLayerRecursively(_skipper, LayerMask.NameToLayer("MyBoat"));

		// The skipper starts in its on-deck animation, with diving disabled.
		_skipper.GetComponent<HeroAnimation>().enabled = true;
		_skipper.GetComponent<HeroDiving>().enabled = false;
		
		// TouristSpawnPoints
		_touristSpawns = new List<Transform>();
		// GetComponentsInChildren also returns the boat's own transform. Only objects named
		// exactly "TouristSpawn" are kept.
		Transform[] allTrans = boat.transform.GetComponentsInChildren<Transform>();
		foreach(Transform trans in allTrans) {
			if(trans.gameObject.name == "TouristSpawn") {
				_touristSpawns.Add(trans);
			}
		}

		// A saved tourist is restored on the same spawn point, using the prefab from
		// Resources/Characters/_touristPrefab and its child named "Tourist".
		if (_touristSpawnId != -1) {

			GameObject touristLoaded = Resources.Load("Characters/"+_touristPrefab) as GameObject;
			Transform touristChild = touristLoaded.transform.Find("Tourist");

            _tourist = Instantiate(touristChild.gameObject, _touristSpawns[_touristSpawnId].position, _touristSpawns[_touristSpawnId].rotation) as GameObject;

			// The spawn point's TouristAnimation gives the clip name, so a tourist on a bench spot
			// sits and one on a standing spot stands.
			string animId = _touristSpawns[_touristSpawnId].GetComponent<TouristAnimation>().animId; 
		
			_tourist.transform.parent = boat.transform;
			Functions_inst.SetLayerRecursively(_tourist, LayerMask.NameToLayer("MyBoat"));
			
			// The object is deactivated and then activated again before the clip plays. The clip
			// is played with StopAll, so it replaces any animation already running.
			_tourist.active = false;
			_tourist.active = true;

			_tourist.GetComponentInChildren<Animation>().Play(animId, PlayMode.StopAll);
		}

		// BoatCameraSpawnPoint
		_boatCameraSpawn = boat.transform.Find("BoatCameraSpawn");
		// Type 1 boats also have their MazemenoBack and MazemenoFront renderers hidden.
		if(_boatCameraSpawn == null)
			Debug.Log ("Boat Camera Spawn Point not found");

		if (_boat_type == 1) {

			Transform _mazemenoBack = boat.transform.Find("MazemenoBack");
			if (_mazemenoBack != null)
				_mazemenoBack.renderer.enabled = false;
			else
				Debug.Log ("_mazemenoBack not found");

			Transform _mazemenoFront = boat.transform.Find("MazemenoFront");
			if (_mazemenoFront != null)
				_mazemenoFront.renderer.enabled = false;
			else
				Debug.Log ("_mazemenoFront not found");
		}

		// Called again now that a player boat exists. Awake already called it before the boat
		// finished loading.
		Functions_inst.setControls();

        // The given position is applied, but its y is replaced by the fixed sea level -0.5. For
        // example, (-533, 0.17, 1552) ends up at (-533, -0.5, 1552).
        if (!simulate) {

            boat.transform.position = pos;

            float fix_sea_level = -0.5F;
            Vector3 auxPos = boat.transform.position;

            auxPos.y = fix_sea_level;
            boat.transform.position = auxPos;

            boat.transform.localRotation = rot;
        }

        // In buy-boat mode a sailboat lowers its sails and the camera is left alone.
        if (_mode_buyBoat) {
            if (_boat_type == 1)
                Functions_inst.StartCoroutine(Functions_inst.bringSailsDown());
        }
        else {

            // Places the camera 30 units behind and 4 units above the boat in the boat's local
            // space, then aims it at the boat.
            _camera.transform.position = boat.transform.TransformPoint(0.0F, 4.0F, -30.0F);
            _camera.transform.LookAt(boat.transform.position);

            // With no saved choice, camera 3 is selected and remembered in _cameraIndex.
            if (_cameraIndex == -1) {

                Cameras.SelectCamera(3);
                _cameraIndex = 3;

            } else
                Cameras.SelectCamera(_cameraIndex);
        }

    }

	/// <summary>
	/// Finds the main camera and its five style children, activates only the one that matches
	/// game_style and points _camera_inner at that child's Camera. A value that matches no style
	/// changes nothing and leaves _camera_inner as it was.
	/// </summary>
	public static void activateCamera(int game_style) {
		
		// Camera settings
		_camera = GameObject.FindWithTag("MainCamera");
		if (_camera == null)
			Debug.Log ("Camera not found");
		
		// Each child is looked up by exact name under the MainCamera-tagged object.
		GameObject _camera_default = _camera.transform.Find("Camera-DEFAULT").gameObject;
		if (_camera_default == null)
			Debug.Log ("Camera-DEFAULT not found as child of _camera");

		GameObject _camera_tropic = _camera.transform.Find("Camera-TROPIC").gameObject;
		if (_camera_tropic == null)
			Debug.Log ("Camera-TROPIC not found as child of _camera");

		GameObject _camera_cinematic = _camera.transform.Find("Camera-CINEMATIC").gameObject;
		if (_camera_cinematic == null)
			Debug.Log ("Camera-CINEMATIC not found as child of _camera");

		GameObject _camera_oldstyle = _camera.transform.Find("Camera-OLDSTYLE").gameObject;
		if (_camera_oldstyle == null)
			Debug.Log ("Camera-OLDSTYLE not found as child of _camera");

		GameObject _camera_underwater = _camera.transform.Find("Camera-UNDERWATER").gameObject;
		if (_camera_underwater == null)
			Debug.Log ("Camera-UNDERWATER not found as child of _camera");
		
		if (game_style == (int) StartGame.GAMESTYLE.DEFAULT) {
			_camera_default.active = true;
			_camera_tropic.active = false;
			_camera_cinematic.active = false;
			_camera_oldstyle.active = false;
			_camera_underwater.active = false;
			
			_camera_inner = _camera_default.camera;
		}
		else if (game_style == (int) StartGame.GAMESTYLE.TROPIC) {
			_camera_default.active = false;
			_camera_tropic.active = true;
			_camera_cinematic.active = false;
			_camera_oldstyle.active = false;
			_camera_underwater.active = false;
			
			_camera_inner = _camera_tropic.camera;
		}
		else if (game_style == (int) StartGame.GAMESTYLE.CINEMATIC) {
			_camera_default.active = false;
			_camera_tropic.active = false;
			_camera_cinematic.active = true;
			_camera_oldstyle.active = false;
			_camera_underwater.active = false;
			
			_camera_inner = _camera_cinematic.camera;
		}
		else if (game_style == (int) StartGame.GAMESTYLE.OLDSTYLE) {
			_camera_default.active = false;
			_camera_tropic.active = false;
			_camera_cinematic.active = false;
			_camera_oldstyle.active = true;
			_camera_underwater.active = false;
			
			_camera_inner = _camera_oldstyle.camera;
		}
		else if (game_style == (int) StartGame.GAMESTYLE.UNDERWATER) {
			_camera_default.active = false;
			_camera_tropic.active = false;
			_camera_cinematic.active = false;
			_camera_oldstyle.active = false;
			_camera_underwater.active = true;
			
			_camera_inner = _camera_underwater.camera;
		}
		
	}

    /// <summary>
    /// Parses the catalogue text as groups of three non-empty lines: type, name and description.
    /// Blank lines are skipped and do not count toward a group, so _boatType, _boatName and
    /// _boatDescr stay aligned by boat index.
    /// </summary>
    public IEnumerator ReadBoatsIntoArray() {

        _boatType = new List<string>();
        _boatName = new List<string>();
        _boatDescr = new List<string>();
        _boatTypes = new List<string>();
        _boatTypesIdx = new List<int>();

        // The catalogue is fetched from the same base URL as the boat bundles.
        string fullUrl = Functions_inst.GetBaseUrl() + "Types.txt";
		boat_typesWWW = new WWW(fullUrl);
		yield return boat_typesWWW;

        StringReader textStream = new StringReader(boat_typesWWW.text);
        string line = textStream.ReadLine();
        int boatIndex = 0;
        int triplet = 0;
        int typeIndex = -1;

        while (line != null)
        {

            if (line.Length > 0) {

                triplet++;

                // The first line of a group is the type. It is always added to _boatType, even for
                // the starting boat.
                if (triplet == 1) {

                    _boatType.Add(line);

                    // A type is added to _boatTypes only when it differs from the last type
                    // recorded, so runs of one type count once. For example, types A, A, B give
                    // _boatTypes [A, B] and _boatTypesIdx [0, 2].
                    if (line != StartGame.str_startBoatName) {

                        if (typeIndex == -1) {
                            _boatTypes.Add(line);
                            _boatTypesIdx.Add(boatIndex);
                            typeIndex++;
                        } else if (_boatTypes[typeIndex] != line) {
                            _boatTypes.Add(line);
                            _boatTypesIdx.Add(boatIndex);
                            typeIndex++;
                        }
                    }

                    // The index advances for every boat, including the starting boat, so
                    // _boatTypesIdx values point into _boatType.
                    boatIndex++;

                } else if (triplet == 2)
                    _boatName.Add(line);
                else if (triplet == 3) {
                    _boatDescr.Add(line);
                    triplet = 0;
                }   
            }

            line = textStream.ReadLine();
        }

        textStream.Close();

        // Setting the field to null tells updateTouristBoatOwned that the lists are ready.
        boat_typesWWW.Dispose();
        boat_typesWWW = null;

        yield break;
    }

    /// <summary>
    /// Waits until ReadBoatsIntoArray has finished, then, on a first-time start or a new game,
    /// records catalogue boat 0 as the player's only owned boat.
    /// </summary>
    public IEnumerator updateTouristBoatOwned() {

        while (boat_typesWWW != null) {
            yield return null;
        }

        if (StartGame._firstTime || StartGame._new_game) {

            _boatOwnedNames.Add(_boatDescr[0]);

            // The four owned-boat lists each get one entry, which keeps them aligned.
            int buyprice = Functions_inst.calculateBoatPrice(1);
            _boatOwnedBuyPrices.Add(buyprice);
            _boatOwnedCosts.Add(1);
            _boatOwnedTypes.Add(_boatType[0]);
        }
    }

	/// <summary>
	/// Fills the tables that do not depend on a save. It runs on every load, so these values are
	/// never read from saved data.
	/// </summary>
	public void InitConstantArrays() {
		
		// The 52 port names and the matching _portsPosition entries must stay the same length as
		// _totalPorts.
		_ports = new string[_totalPorts];
		_ports[0] = StartGame.str_port0;
		_ports[1] = StartGame.str_port1;
		_ports[2] = StartGame.str_port2;
		_ports[3] = StartGame.str_port3;
		_ports[4] = StartGame.str_port4;
		_ports[5] = StartGame.str_port5;
		_ports[6] = StartGame.str_port6;
		_ports[7] = StartGame.str_port7;
		_ports[8] = StartGame.str_port8;
		_ports[9] = StartGame.str_port9;
		_ports[10] = StartGame.str_port10;
		_ports[11] = StartGame.str_port11;
		_ports[12] = StartGame.str_port12;
		_ports[13] = StartGame.str_port13;
		_ports[14] = StartGame.str_port14;
		_ports[15] = StartGame.str_port15;
		_ports[16] = StartGame.str_port16;
		_ports[17] = StartGame.str_port17;
		_ports[18] = StartGame.str_port18;
		_ports[19] = StartGame.str_port19;
		_ports[20] = StartGame.str_port20;
		_ports[21] = StartGame.str_port21;
		_ports[22] = StartGame.str_port22;
		_ports[23] = StartGame.str_port23;
		_ports[24] = StartGame.str_port24;
		_ports[25] = StartGame.str_port25;
		_ports[26] = StartGame.str_port26;
		_ports[27] = StartGame.str_port27;
		_ports[28] = StartGame.str_port28;
		_ports[29] = StartGame.str_port29;
		_ports[30] = StartGame.str_port30;
		_ports[31] = StartGame.str_port31;
		_ports[32] = StartGame.str_port32;
		_ports[33] = StartGame.str_port33;
		_ports[34] = StartGame.str_port34;
		_ports[35] = StartGame.str_port35;
		_ports[36] = StartGame.str_port36;
		_ports[37] = StartGame.str_port37;
		_ports[38] = StartGame.str_port38;
		_ports[39] = StartGame.str_port39;
		_ports[40] = StartGame.str_port40;
		_ports[41] = StartGame.str_port41;
		_ports[42] = StartGame.str_port42;
		_ports[43] = StartGame.str_port43;
		_ports[44] = StartGame.str_port44;
		_ports[45] = StartGame.str_port45;
		_ports[46] = StartGame.str_port46;
		_ports[47] = StartGame.str_port47;
		_ports[48] = StartGame.str_port48;
		_ports[49] = StartGame.str_port49;
		_ports[50] = StartGame.str_port50;
		_ports[51] = StartGame.str_port51;
		
		_portsPosition = new Vector2[_totalPorts];
		_portsPosition[0] = new Vector2(893, 486);
		_portsPosition[1] = new Vector2(604, 909);
		_portsPosition[2] = new Vector2(1482, 1449);
		_portsPosition[3] = new Vector2(1583, 359);
		_portsPosition[4] = new Vector2(815, 1348);
		_portsPosition[5] = new Vector2(1275, 771);
		_portsPosition[6] = new Vector2(95, 1382);
		_portsPosition[7] = new Vector2(-2006, 2983);
		_portsPosition[8] = new Vector2(-1393, 2735);
		_portsPosition[9] = new Vector2(-1869, 2384);
		_portsPosition[10] = new Vector2(-1211, 2438);
		_portsPosition[11] = new Vector2(-1260, 3542);
		_portsPosition[12] = new Vector2(479, 2850);
		_portsPosition[13] = new Vector2(1176, 2467);
		_portsPosition[14] = new Vector2(1375, 2549);
		_portsPosition[15] = new Vector2(1450, 3122);
		_portsPosition[16] = new Vector2(920, 3357);
		_portsPosition[17] = new Vector2(1400, 3713);
		_portsPosition[18] = new Vector2(2537, 2288);
		_portsPosition[19] = new Vector2(2899, 2262);
		_portsPosition[20] = new Vector2(3056, 2809);
		_portsPosition[21] = new Vector2(3318, 2588);
		_portsPosition[22] = new Vector2(2651, 3441);
		_portsPosition[23] = new Vector2(-1330, 515);
		_portsPosition[24] = new Vector2(-970, 637);
		_portsPosition[25] = new Vector2(-670, 1355);
		_portsPosition[26] = new Vector2(-1333, 1320);
		_portsPosition[27] = new Vector2(-1054, 1684);
		_portsPosition[28] = new Vector2(-1807, 1195);
		_portsPosition[29] = new Vector2(2620, 1768);
		_portsPosition[30] = new Vector2(3265, 1793);
		_portsPosition[31] = new Vector2(2640, 1284);
		_portsPosition[32] = new Vector2(3258, 1327);
		_portsPosition[33] = new Vector2(3645, 927);
		_portsPosition[34] = new Vector2(2862, 811);
		_portsPosition[35] = new Vector2(2612, -308);
		_portsPosition[36] = new Vector2(2375, -425);
		_portsPosition[37] = new Vector2(2722, -843);
		_portsPosition[38] = new Vector2(2781, -1448);
		_portsPosition[39] = new Vector2(2234, -1006);
		_portsPosition[40] = new Vector2(2188, -647);
		_portsPosition[41] = new Vector2(1771, -937);
		_portsPosition[42] = new Vector2(1415, -419);
		_portsPosition[43] = new Vector2(770, -852);
		_portsPosition[44] = new Vector2(557, -315);
		_portsPosition[45] = new Vector2(-1505, -374);
		_portsPosition[46] = new Vector2(-1653, -1279);
		_portsPosition[47] = new Vector2(-1441, -891);
		_portsPosition[48] = new Vector2(-518, -1148);
		_portsPosition[49] = new Vector2(-333, -295);
		_portsPosition[50] = new Vector2(-712, 93);
		_portsPosition[51] = new Vector2(2440, 127);
		
		// Setting length before the indexed assignments sizes the UnityScript arrays.
		_missions = new UnityScript.Lang.Array();
		_missions.length = 4;
		_missions[0] = StartGame.str_Mission0;
		_missions[1] = StartGame.str_Mission1;
		_missions[2] = StartGame.str_Mission2;
		_missions[3] = StartGame.str_Mission3;
		
		_captains = new UnityScript.Lang.Array();
		_captains.length = 9;
		_captains[0] = StartGame.str_Skipper0;
		_captains[1] = StartGame.str_Skipper1;
		_captains[2] = StartGame.str_Skipper2;
		_captains[3] = StartGame.str_Skipper3;
		_captains[4] = StartGame.str_Skipper4;
		_captains[5] = StartGame.str_Skipper5;
		_captains[6] = StartGame.str_Skipper6;
		_captains[7] = StartGame.str_Skipper7;
		_captains[8] = StartGame.str_Skipper8;
		
		_bidders = new List<int>();
		
		_properties = new string[8];
		_properties[0] = StartGame.str_PropertyType0;
		_properties[1] = StartGame.str_PropertyType1;
		_properties[2] = StartGame.str_PropertyType2;
		_properties[3] = StartGame.str_PropertyType3;
		_properties[4] = StartGame.str_PropertyType4;
		_properties[5] = StartGame.str_PropertyType5;
		_properties[6] = StartGame.str_PropertyType6;
		_properties[7] = StartGame.str_PropertyType7;
		
		// Purchase costs by property type, from the most expensive at index 0 to the cheapest at
		// index 7.
		_propertiesCost = new int[8];
		_propertiesCost[0] = 11000;
		_propertiesCost[1] = 8500;
		_propertiesCost[2] = 3300;
		_propertiesCost[3] = 2900;
		_propertiesCost[4] = 2400;
		_propertiesCost[5] = 1900;
		_propertiesCost[6] = 1400;
		_propertiesCost[7] = 200;
		
		// Rent by property type, with the same order as _propertiesCost.
		_propertiesRentCost = new int[8];
		_propertiesRentCost[0] = 500;
		_propertiesRentCost[1] = 370;
		_propertiesRentCost[2] = 170;
		_propertiesRentCost[3] = 145;
		_propertiesRentCost[4] = 125;
		_propertiesRentCost[5] = 100;
		_propertiesRentCost[6] = 80;
		_propertiesRentCost[7] = 50;
		
		// TOURIST STUFF
		
		_spotsAnimation1 = new string[2];
		// Names of tourist animation clips, grouped into five sets.
		_spotsAnimation1[0] = "SitBench1";
		_spotsAnimation1[1] = "SitBench2";
		
		_spotsAnimation2 = new string[3];
		_spotsAnimation2[0] = "SunBed1";
		_spotsAnimation2[1] = "SunBed2";
		_spotsAnimation2[2] = "SitYacht1";
		
		_spotsAnimation3 = new string[4];
		_spotsAnimation3[0] = "Stand1";
		_spotsAnimation3[1] = "Stand2";
		_spotsAnimation3[2] = "Stand3";
		_spotsAnimation3[3] = "Stand4";
		
		_spotsAnimation4 = new string[2];
		_spotsAnimation4[0] = "Walk1";
		_spotsAnimation4[1] = "Walk2";
		
		_spotsAnimation5 = new string[4];
		_spotsAnimation5[0] = "Dance1";
		_spotsAnimation5[1] = "Dance2";
		_spotsAnimation5[2] = "Dance3";
		_spotsAnimation5[3] = "Dance4";

		// Make one for Man, other for Woman (so they look consistent to the correct other prefabs)
		_touristPrefabs = new string[13];
		// Indices 0 to 5 are male prefabs and 6 to 12 are female prefabs.
		_touristPrefabs[0] = "NPCMan1A";
		_touristPrefabs[1] = "NPCMan1B";
		_touristPrefabs[2] = "NPCMan2A";
		_touristPrefabs[3] = "NPCMan2B";
		_touristPrefabs[4] = "NPCMan3A";
		_touristPrefabs[5] = "NPCMan3B";
        _touristPrefabs[6] = "NPCWoman1A";
		_touristPrefabs[7] = "NPCWoman1B";
		_touristPrefabs[8] = "NPCWoman2A";
		_touristPrefabs[9] = "NPCWoman2B";
		_touristPrefabs[10] = "NPCWoman3A";
		_touristPrefabs[11] = "NPCWoman3B";
		_touristPrefabs[12] = "NPCWoman3C";

        // Some prefab names appear more than once, so the same model can fill several slots.
        _boatPrefabs = new string[16];
		_boatPrefabs[0] = "NPC4-Yacht";
		_boatPrefabs[1] = "NPC-TropicBoat2";
		_boatPrefabs[2] = "NPC-Sailboat2";
		_boatPrefabs[3] = "NPC2-Yacht";
		_boatPrefabs[4] = "NPC-Powerboat2";
		_boatPrefabs[5] = "NPC-TropicBoat1";
		_boatPrefabs[6] = "NPC1-TouristBoat";
		_boatPrefabs[7] = "NPC-Sailboat3";
		_boatPrefabs[8] = "NPC1-Yacht";
		_boatPrefabs[9] = "NPC3-Yacht";
		_boatPrefabs[10] = "NPC-Sailboat3";
		_boatPrefabs[11] = "NPC-TropicBoat3";
		_boatPrefabs[12] = "NPC-Powerboat1";
		_boatPrefabs[13] = "NPC1-TouristBoat";
        _boatPrefabs[14] = "NPC-Sailboat1";
        _boatPrefabs[15] = "NPC-Powerboat2";

		// IMPORTANT: Adapt to the above array!
		_npcPrefabs = new string[17];
		//0..3
		_npcPrefabs[0] = "NPC4-Yacht";
		_npcPrefabs[1] = "NPC-Sailboat1";
		_npcPrefabs[2] = "NPC-Sailboat2";
		_npcPrefabs[3] = "NPC2-Yacht";
		//4..7
		_npcPrefabs[4] = "NPC2-Yacht";
		_npcPrefabs[5] = "NPC-Sailboat3";
		_npcPrefabs[6] = "NPC1-Yacht";
		_npcPrefabs[7] = "NPC3-Yacht";
		//8..11
		_npcPrefabs[8] = "NPC-Sailboat3";
		_npcPrefabs[9] = "NPC-TropicBoat3";
		_npcPrefabs[10] = "NPC1-TouristBoat";
		_npcPrefabs[11] = "NPC-TropicBoat1";
		//12..15
		_npcPrefabs[12] = "NPC2-TouristBoat";
		_npcPrefabs[13] = "NPC-TropicBoat2";
		_npcPrefabs[14] = "NPC-TropicBoat3";
		_npcPrefabs[15] = "NPC1-TouristBoat";
		//16
		_npcPrefabs[16] = "NPC-TropicBoat1";

        //Captains stuff
        _npcSkippers = new int[9];
        // Starts as 0 to 8 and is shuffled into a new random order on every load.
        _npcSkippers[0] = 0;
        _npcSkippers[1] = 1;
        _npcSkippers[2] = 2;
        _npcSkippers[3] = 3;
        _npcSkippers[4] = 4;
        _npcSkippers[5] = 5;
        _npcSkippers[6] = 6;
        _npcSkippers[7] = 7;
        _npcSkippers[8] = 8;

        RandFuncs.Shuffle(_npcSkippers);
    }

	/// <summary>
	/// Builds a new game's ownership and rival-captain data. Ports and captains must be set up in
	/// this order, because setCaptainsProperties fills _captainsProps, _portsCaptainsProperties and
	/// _portsReputation, so all three must already be allocated and the port counts zeroed.
	/// </summary>
	public void InitArraysFirstTime() {

		_ownedPropertyIds = new List<int>();
		_ownedBuyPrices = new List<int>();
		_ownedPortIds = new List<int>();
		_ownedSalePrices = new List<int>();
		_ownedFileIds = new List<int>();
		// The owned-property count is kept as a string and starts at "0".
		_ownedProperties = "0";

        // Counts of owned properties per property type, all zero at the start.
        _propertiesSimilarOwned = new int[8];
        _propertiesSimilarOwned[0] = 0;
        _propertiesSimilarOwned[1] = 0;
        _propertiesSimilarOwned[2] = 0;
        _propertiesSimilarOwned[3] = 0;
        _propertiesSimilarOwned[4] = 0;
        _propertiesSimilarOwned[5] = 0;
        _propertiesSimilarOwned[6] = 0;
        _propertiesSimilarOwned[7] = 0;

		_boatOwnedNames = new List<string>();
		_boatOwnedBuyPrices = new List<int>();
		_boatOwnedCosts = new List<int>();
		_boatOwnedTypes = new List<string>();


		_captainsRep = new int[9]; // one for each captain in array _captains
		_captainsRep[0] = UnityEngine.Random.Range (60, 381); // from 60 to 380
		_captainsRep[1] = UnityEngine.Random.Range (60, 381);
		_captainsRep[2] = UnityEngine.Random.Range (60, 381);
		_captainsRep[3] = UnityEngine.Random.Range (60, 381);
		_captainsRep[4] = UnityEngine.Random.Range (60, 381);
		_captainsRep[5] = UnityEngine.Random.Range (60, 381);
		_captainsRep[6] = UnityEngine.Random.Range (60, 381);
		_captainsRep[7] = UnityEngine.Random.Range (60, 381);
		_captainsRep[8] = UnityEngine.Random.Range (60, 381);

		// Copies the nine captain reputations and then adds the player's reputation at index 9. In
		// a new game that is 40.
		_old_captains = new int[10];
        for (int i = 0; i < _captainsRep.Length; ++i)
		    _old_captains[i] = _captainsRep[i];
		_old_captains[9] = _player_reputation;
		
		_captainsProps = new int[9];

		// Each port's entry counts the captain properties placed there, and setCaptainsProperties
		// adds one for each property it places.
		_portsCaptainsProperties = new List<Vector3>();
		_portsReputation = new int[_totalPorts];

        for (int i = 0; i < _portsReputation.Length; ++i)
		    _portsReputation[i] = 0;

		// Called for captains 0 to 8 in order, so the random placements depend on that order.
		setCaptainsProperties (0, _captainsRep[0]);
		setCaptainsProperties (1, _captainsRep[1]);
		setCaptainsProperties (2, _captainsRep[2]);
		setCaptainsProperties (3, _captainsRep[3]);
		setCaptainsProperties (4, _captainsRep[4]);
		setCaptainsProperties (5, _captainsRep[5]);
		setCaptainsProperties (6, _captainsRep[6]);
		setCaptainsProperties (7, _captainsRep[7]);
		setCaptainsProperties (8, _captainsRep[8]);
	}

	/// <summary>
	/// Rebuilds the saved ownership and captain state from PlayerPrefsX arrays. Lists stored as
	/// parallel arrays are loaded back into new lists in the same order, so their indices still
	/// line up.
	/// </summary>
	public void InitArraysFromLoaded() {

		// The saved per-port counts replace the zeroed array used in a new game.
		_portsReputation = PlayerPrefsX.GetIntArray("Towns Reputation");

		_ownedPropertyIds = new List<int>();
		_ownedBuyPrices = new List<int>();
		_ownedPortIds = new List<int>();
		_ownedSalePrices = new List<int>();
		_ownedFileIds = new List<int>();
		_ownedProperties = "0";

		int[] _tempOwnedPropertyIds;
		_tempOwnedPropertyIds = PlayerPrefsX.GetIntArray("Own Property IDs");
        for (int i = 0; i < _tempOwnedPropertyIds.Length; ++i)
	       _ownedPropertyIds.Add(_tempOwnedPropertyIds[i]);

		int[] _tempOwnedBuyPrices;
		_tempOwnedBuyPrices = PlayerPrefsX.GetIntArray("Own Property Buy Price");
        for (int i = 0; i < _tempOwnedBuyPrices.Length; ++i)
            _ownedBuyPrices.Add(_tempOwnedBuyPrices[i]);

		int[] _tempOwnedPortIds;
		_tempOwnedPortIds = PlayerPrefsX.GetIntArray("Own Property Town ID");
        for (int i = 0; i < _tempOwnedPortIds.Length; ++i)
            _ownedPortIds.Add(_tempOwnedPortIds[i]);

		int[] _tempOwnedSalePrices;
		_tempOwnedSalePrices = PlayerPrefsX.GetIntArray("Own Property Current Price");
        for (int i = 0; i < _tempOwnedSalePrices.Length; ++i)
            _ownedSalePrices.Add(_tempOwnedSalePrices[i]);

		int[] _tempOwnedFileIds;
		_tempOwnedFileIds = PlayerPrefsX.GetIntArray("Own Property Filename");
        for (int i = 0; i < _tempOwnedFileIds.Length; ++i)
            _ownedFileIds.Add(_tempOwnedFileIds[i]);

		// The count string is derived from how many property ids were loaded. For example, three
		// saved ids give "3".
		_ownedProperties = _ownedPropertyIds.Count.ToString();

		// The four owned-boat lists are read under separate keys, and entry i of each list
		// describes the same boat.
		_propertiesSimilarOwned = PlayerPrefsX.GetIntArray("Properties Similar");

		_boatOwnedNames = new List<string>();
		_boatOwnedBuyPrices = new List<int>();
		_boatOwnedCosts = new List<int>();
		_boatOwnedTypes = new List<string>();
		
		string[] _tempBoatOwnedNames;
		_tempBoatOwnedNames = PlayerPrefsX.GetStringArray("Own Boat Name");
        for (int i = 0; i < _tempBoatOwnedNames.Length; ++i)
            _boatOwnedNames.Add(_tempBoatOwnedNames[i]);
		
		int[] _tempBoatOwnedBuyPrices;
		_tempBoatOwnedBuyPrices = PlayerPrefsX.GetIntArray("Own Boat Buy Price");
        for (int i = 0; i < _tempBoatOwnedBuyPrices.Length; ++i)
            _boatOwnedBuyPrices.Add(_tempBoatOwnedBuyPrices[i]);
		
		int[] _tempBoatOwnedCosts;
		_tempBoatOwnedCosts = PlayerPrefsX.GetIntArray("Own Boat Cost");
        for (int i = 0; i < _tempBoatOwnedCosts.Length; ++i)
            _boatOwnedCosts.Add(_tempBoatOwnedCosts[i]);
		
		string[] _tempBoatOwnedTypes;
		_tempBoatOwnedTypes = PlayerPrefsX.GetStringArray("Own Boat Type");
        for (int i = 0; i < _tempBoatOwnedTypes.Length; ++i)
            _boatOwnedTypes.Add(_tempBoatOwnedTypes[i]);

		_captainsRep = PlayerPrefsX.GetIntArray("Captains Reputation");
		_captainsProps = PlayerPrefsX.GetIntArray("Captains Properties");
		_old_captains = PlayerPrefsX.GetIntArray("Captains Ranking");
		
		_portsCaptainsProperties = new List<Vector3>();
		
		// The saved triples come back as three parallel arrays. The loop length comes from the
		// port array, so the other two must be at least that long.
		int[] _ports_cp = PlayerPrefsX.GetIntArray("Captains-Ports");
		int[] _cap_cp = PlayerPrefsX.GetIntArray("Captains-Captains");
		int[] _prop_cp = PlayerPrefsX.GetIntArray("Captains-ids");
        for (int i = 0; i < _ports_cp.Length; ++i)
            _portsCaptainsProperties.Add(new Vector3(_ports_cp[i], _cap_cp[i], _prop_cp[i]));
	}

	/// <summary>
	/// Gives one captain a number of properties based on reputation. Each property gets a random
	/// type and a port that still has fewer than 10 captain properties.
	/// </summary>
	public void setCaptainsProperties(int captainId, int captainRep) {
		
		// For example, a reputation of 175 gives 175 × 0.02 = 3.5, which rounds up to 4
		// properties.
		int nProperties = Mathf.CeilToInt (captainRep *0.02F); // from 2 to 8
		
		_captainsProps[captainId] = nProperties;
		for (int i=0; i<nProperties; i++) {
			
			// The integer form of Random.Range leaves out the upper bound, so the type is 0 to 7
			// and the port is 0 to 51.
			int property = UnityEngine.Random.Range(0, _properties.Length);
			
			int town = UnityEngine.Random.Range(0, _totalPorts);
			// Starting at the random port, it scans forward and wraps from port 51 back to 0. It
			// takes the first port whose count is below 10.
			while (true) {
				if (_portsReputation[town] < 10) // If the port has less than 10 properties
					break;
				
				town++;
				if (town == _totalPorts)
					town = 0;
			}
			
			// The triple (port, captain, type) is stored and the port's count goes up by one.
			_portsCaptainsProperties.Add(new Vector3(town, captainId, property));
			_portsReputation[town] = _portsReputation[town]+1;
		}
		
	}

	/// <summary>
	/// Releases any download still in progress and unloads the boat bundle. Unload(true) also
	/// destroys the objects loaded from it. Several static manager references are then set to null.
	/// </summary>
	public void OnApplicationQuit() {
		Debug.Log ("@@" + Time.time + " Quiting Application...");

		if (download != null) {
			download.Dispose();
			download = null;
		}

		if (_currentBoatBundle != null) {
			_currentBoatBundle.Unload(true);
			_currentBoatBundle = null;
		}

        Functions_inst = null;
        Messages_inst = null;
        PopUp_inst = null;
        Fader_inst = null;
        BIDProperty_inst = null;
        BIDPassenger_inst = null;
        BIDBoat_inst = null;
        BIDOther_inst = null;
        HUDTop_inst = null;
        KeyPress_inst = null;
        HighScore_inst = null;
        DockingMode_inst = null;
        Properties_inst = null;
        Treasure_inst = null;
	}

	/// <summary>
	/// The boat-bundle request currently in progress, or null when none is running. It is static,
	/// so OnApplicationQuit can reach it.
	/// </summary>
	public static WWW download;
}
