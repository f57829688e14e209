using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The game's central helper, held by the game scene and found by Simulation.Awake as
/// Functions_inst; other scripts run coroutines on it so they outlive their own objects. It saves
/// and restores the career through PlayerPrefs and PlayerPrefsX, serves the bundle folder, keeps
/// money, reputation, damage and the owned lists, prices boats, rents and port fees, switches the
/// boat's controls and sails, and shows help messages.
/// </summary>
[System.Serializable]
public class Functions : MonoBehaviour {

	/// Reputation and damage both drive 547-wide HUD bars (HUD_top): damage -547 is a whole boat and
	/// 0 a sunk one; reputation runs up to 547.
	public const int WholeBoat = -547;
	public const int MaxReputation = 547;

	/// Seconds the sails take to go down or up before Navigate takes the boat back.
	public float sailsTime = 1.5f;

	// ------------------------------------------------------------------ saving

	/// <summary>
	/// Writes the career: the scalar state that GetPrefs restores, the arrays that
	/// Simulation.InitArraysFromLoaded reads, "Player Boat" (MenuGUI's Continue test), "Player
	/// Level" (the help keys already shown) and the wind forecast that TimeOfDay reads.
	/// </summary>
	public void SavePrefs() {
		Debug.Log("@@ Saving game...");
		// The boat's live placement is what a Continue puts back.
		if (Simulation._boat != null) {
			Simulation._player_position = Simulation._boat.transform.position;
			Simulation._player_rotation = Simulation._boat.transform.rotation;
		}

		PlayerPrefs.SetString("Player Boat", Simulation._player_boat);
		PlayerPrefs.SetString("Player Level", Simulation._player_tutorial_level);
		PlayerPrefs.SetString("Player Money", Simulation._player_money);
		PlayerPrefs.SetInt("Player Reputation", Simulation._player_reputation);
		PlayerPrefs.SetInt("Player Damage", Simulation._player_damage);
		PlayerPrefs.SetInt("Player Time Remaining", Simulation._player_time_remaining);
		SaveVector("Player Position", Simulation._player_position.x, Simulation._player_position.y, Simulation._player_position.z, 0);
		Quaternion r = Simulation._player_rotation;
		SaveVector("Player Rotation", r.x, r.y, r.z, r.w);
		PlayerPrefs.SetString("Player Missions", Simulation._player_missions_completed);
		PlayerPrefs.SetString("Player Journeys", Simulation._player_journeys_completed);
		PlayerPrefs.SetInt("Diving Gear", Simulation._divingGear);
		PlayerPrefs.SetInt("Liferings", Simulation._liferings);
		PlayerPrefs.SetInt("Camera Film", Simulation._cameraFilm);
		PlayerPrefs.SetInt("Boat Type", Simulation._boat_type);
		PlayerPrefs.SetInt("Throttle Mode", Simulation._throttle_mode);
		PlayerPrefs.SetInt("Day", Simulation._dayNum);
		PlayerPrefs.SetInt("Current Port", Simulation._current_port);
		PlayerPrefs.SetInt("Destination Port", Simulation._destination_port);
		PlayerPrefs.SetInt("Treasure Story", Simulation._treasureStoriesIndex);
		PlayerPrefs.SetInt("Tourist Spawn", Simulation._touristSpawnId);
		PlayerPrefs.SetString("Tourist Prefab", Simulation._touristPrefab);
		PlayerPrefs.SetInt("Camera Index", Simulation._cameraIndex);
		PlayerPrefs.SetInt("Captain Advices", Simulation._captainAdvices);
		PlayerPrefs.SetString("Current Message", Simulation._currentMessage);
		PlayerPrefs.SetInt("Anchor", Simulation._b_anchor);
		PlayerPrefs.SetInt("Hour", TimeOfDay._TimeOfDay_Hour);
		PlayerPrefs.SetInt("Weather", TimeOfDay._weather);

		PlayerPrefsX.SetIntArray("Towns Reputation", Simulation._portsReputation);
		PlayerPrefsX.SetIntArray("Own Property IDs", Simulation._ownedPropertyIds.ToArray());
		PlayerPrefsX.SetIntArray("Own Property Buy Price", Simulation._ownedBuyPrices.ToArray());
		PlayerPrefsX.SetIntArray("Own Property Town ID", Simulation._ownedPortIds.ToArray());
		PlayerPrefsX.SetIntArray("Own Property Current Price", Simulation._ownedSalePrices.ToArray());
		PlayerPrefsX.SetIntArray("Own Property Filename", Simulation._ownedFileIds.ToArray());
		PlayerPrefsX.SetIntArray("Properties Similar", Simulation._propertiesSimilarOwned);
		PlayerPrefsX.SetStringArray("Own Boat Name", Simulation._boatOwnedNames.ToArray());
		PlayerPrefsX.SetIntArray("Own Boat Buy Price", Simulation._boatOwnedBuyPrices.ToArray());
		PlayerPrefsX.SetIntArray("Own Boat Cost", Simulation._boatOwnedCosts.ToArray());
		PlayerPrefsX.SetStringArray("Own Boat Type", Simulation._boatOwnedTypes.ToArray());
		PlayerPrefsX.SetIntArray("Captains Reputation", Simulation._captainsRep);
		PlayerPrefsX.SetIntArray("Captains Properties", Simulation._captainsProps);
		PlayerPrefsX.SetIntArray("Captains Ranking", Simulation._old_captains);
		List<Vector3> pcp = Simulation._portsCaptainsProperties;
		int[] ports = new int[pcp.Count], captains = new int[pcp.Count], ids = new int[pcp.Count];
		for (int i = 0; i < pcp.Count; i++) {
			ports[i] = (int)pcp[i].x;
			captains[i] = (int)pcp[i].y;
			ids[i] = (int)pcp[i].z;
		}
		PlayerPrefsX.SetIntArray("Captains-Ports", ports);
		PlayerPrefsX.SetIntArray("Captains-Captains", captains);
		PlayerPrefsX.SetIntArray("Captains-ids", ids);
		PlayerPrefsX.SetIntArray("Weather angle", TimeOfDay._weatherForecastAngle.ToArray());
		PlayerPrefsX.SetIntArray("Weather speed", TimeOfDay._weatherForecastSpeed.ToArray());
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Restores what Simulation's new-game branch sets, from the keys SavePrefs wrote (it writes every
	/// one). The arrays are Simulation.InitArraysFromLoaded's part.
	/// </summary>
	public void GetPrefs() {
		TimeOfDay._TimeOfDay_Hour = PlayerPrefs.GetInt("Hour");
		TimeOfDay._weather = PlayerPrefs.GetInt("Weather");
		Simulation._player_money = PlayerPrefs.GetString("Player Money");
		Simulation._player_reputation = PlayerPrefs.GetInt("Player Reputation");
		Simulation._player_damage = PlayerPrefs.GetInt("Player Damage");
		Simulation._player_time_remaining = PlayerPrefs.GetInt("Player Time Remaining");
		float[] p = LoadVector("Player Position");
		Simulation._player_position = new Vector3(p[0], p[1], p[2]);
		float[] q = LoadVector("Player Rotation");
		Simulation._player_rotation = new Quaternion(q[0], q[1], q[2], q[3]);
		Simulation._player_missions_completed = PlayerPrefs.GetString("Player Missions");
		Simulation._player_journeys_completed = PlayerPrefs.GetString("Player Journeys");
		Simulation._divingGear = PlayerPrefs.GetInt("Diving Gear");
		Simulation._liferings = PlayerPrefs.GetInt("Liferings");
		Simulation._cameraFilm = PlayerPrefs.GetInt("Camera Film");
		// The countdown text comes back when Simulation restarts the timer from the time remaining.
		CountdownTimer._Timer_text = "";
		Simulation._player_boat = PlayerPrefs.GetString("Player Boat");
		Simulation._boat_type = PlayerPrefs.GetInt("Boat Type");
		Simulation._throttle_mode = PlayerPrefs.GetInt("Throttle Mode");
		Simulation._dayNum = PlayerPrefs.GetInt("Day");
		Simulation._current_port = PlayerPrefs.GetInt("Current Port");
		Simulation._destination_port = PlayerPrefs.GetInt("Destination Port");
		Simulation._treasureStoriesIndex = PlayerPrefs.GetInt("Treasure Story");
		Simulation._touristSpawnId = PlayerPrefs.GetInt("Tourist Spawn");
		Simulation._touristPrefab = PlayerPrefs.GetString("Tourist Prefab");
		Simulation._cameraIndex = PlayerPrefs.GetInt("Camera Index");
		Simulation._captainAdvices = PlayerPrefs.GetInt("Captain Advices");
		Simulation._currentMessage = PlayerPrefs.GetString("Current Message");
		Simulation._b_anchor = PlayerPrefs.GetInt("Anchor");
		// TimeOfDay.Start loads the saved forecast into existing lists and draws a new one when
		// they are null, so empty lists bring the saved 24 hours back.
		bool savedWind = PlayerPrefsX.GetIntArray("Weather angle").Length > 0;
		TimeOfDay._weatherForecastAngle = savedWind ? new List<int>() : null;
		TimeOfDay._weatherForecastSpeed = savedWind ? new List<int>() : null;
	}

	static void SaveVector(string key, float x, float y, float z, float w) {
		PlayerPrefs.SetFloat(key + " X", x);
		PlayerPrefs.SetFloat(key + " Y", y);
		PlayerPrefs.SetFloat(key + " Z", z);
		PlayerPrefs.SetFloat(key + " W", w);
	}

	static float[] LoadVector(string key) {
		return new float[] { PlayerPrefs.GetFloat(key + " X"), PlayerPrefs.GetFloat(key + " Y"),
			PlayerPrefs.GetFloat(key + " Z"), PlayerPrefs.GetFloat(key + " W") };
	}

	/// <summary>The shipped bundles folder beside the game's data folder, as the file URL that WWW reads.</summary>
	public string GetBaseUrl() {
		return "file://" + Application.dataPath + "/../bundles/";
	}

	/// <summary>
	/// Loads one of the four area bundles into its Simulation field. _zonesLoading counts the loads
	/// in flight; it is lowered whatever the outcome, since StartTheGame waits for it to reach 0.
	/// </summary>
	public IEnumerator loadArea(string area) {
		Simulation._zonesLoading++;
		WWW download = new WWW(GetBaseUrl() + area + ".assetbundle");
		yield return download;
		if (download.error != null) {
			Debug.LogError(download.error);
		} else {
			AssetBundle bundle = download.assetBundle;
			switch (area) {
				case "MISSIONAREAS": Simulation._missionAreas = bundle; break;
				case "PIRATEAREAS": Simulation._pirateAreas = bundle; break;
				case "SERVICEAREAS": Simulation._serviceAreas = bundle; break;
				case "NPCAREAS": Simulation._npcAreas = bundle; break;
				default: Debug.LogError("Unknown area " + area); break;
			}
		}
		download.Dispose();
		Simulation._zonesLoading--;
	}

	// ------------------------------------------------------------------ player

	/// <summary>
	/// Sets the money to a new total (callers add or subtract themselves, and may go below 0) at
	/// once, so a caller reading _player_money right after sees it; the count sound plays.
	/// </summary>
	public IEnumerator setMoney(int newTotal) {
		bool changed = Simulation._player_money != newTotal.ToString();
		Simulation._player_money = newTotal.ToString();
		if (changed)
			Simulation._moneycount_snd.GetComponent<AudioSource>().Play();
		yield break;
	}

	/// <summary>
	/// Changes the player's reputation by delta, kept in 1..547 (callers divide by it), and lights
	/// the reputation bar for a second.
	/// </summary>
	public IEnumerator playerReputation(int delta) {
		Simulation._player_reputation = Mathf.Clamp(Simulation._player_reputation + delta, 1, MaxReputation);
		// The player's own rank popup (Ranking.showMyRank), beside the rivals' that Ranking times itself.
		if (Simulation.Ranking_inst != null)
			Simulation.Ranking_inst.StartCoroutine(Simulation.Ranking_inst.showMyRank());
		HUD_top._repOn = true;
		yield return new WaitForSeconds(1f);
		HUD_top._repOn = false;
	}

	/// <summary>
	/// The size of a reputation change as a whole percent of the current reputation, as
	/// BID_Property and BID_Passenger show it: |delta| * 100 / reputation, rounded down.
	/// </summary>
	public int playerReputationPercent(int delta) {
		return Mathf.Abs(delta) * 100 / Mathf.Max(1, Simulation._player_reputation);
	}

	/// <summary>Adds damage and returns the new value, kept in -547 (whole) .. 0 (sunk).</summary>
	public int playerDamage(int amount) {
		return Mathf.Clamp(Simulation._player_damage + amount, WholeBoat, 0);
	}

	/// <summary>Counts a mission in the "ok/total" string; a success also counts as ok.</summary>
	public void updateCompletedMissions(bool ok) {
		Simulation._player_missions_completed = Count(Simulation._player_missions_completed, ok);
	}

	/// <summary>Counts a journey in the "ok/total" string; a success also counts as ok.</summary>
	public void updateCompletedJourneys(bool ok) {
		Simulation._player_journeys_completed = Count(Simulation._player_journeys_completed, ok);
	}

	static string Count(string okTotal, bool ok) {
		string[] parts = okTotal.Split('/');
		int done = int.Parse(parts[0]);
		return (ok ? done + 1 : done) + "/" + (int.Parse(parts[1]) + 1);
	}

	/// <summary>Removes the tourist aboard and forgets where and who it was.</summary>
	public void destroyPassenger() {
		if (Simulation._tourist != null)
			Destroy(Simulation._tourist);
		Simulation._tourist = null;
		Simulation._touristSpawnId = -1;
		Simulation._touristPrefab = "";
	}

	// ------------------------------------------------------------------ rivals and property

	/// <summary>Every rival's reputation drifts by a Random.Range(min, max) step (max excluded).</summary>
	public void allSkippersReputation(int min, int max) {
		for (int i = 0; i < Simulation._captainsRep.Length; i++)
			Simulation._captainsRep[i] = skipperReputation(i, Simulation._captainsRep[i], UnityEngine.Random.Range(min, max));
	}

	/// <summary>A rival's new reputation, kept in the player's 1..547 range; the caller stores it.</summary>
	public int skipperReputation(int captain, int rep, int delta) {
		return Mathf.Clamp(rep + delta, 1, MaxReputation);
	}

	/// <summary>
	/// Adds a bought property to the five parallel owned lists and counts it among the similar
	/// ones of its type (the rent bonus). Its sale price starts unset (0, whatever currentPrice holds:
	/// the auction passes the rent), so the Sell tab offers 60% of the price paid.
	/// </summary>
	public void addToProperties(int prop, int buyPrice, int port, int currentPrice, int fileId) {
		Simulation._ownedPropertyIds.Add(prop);
		Simulation._ownedBuyPrices.Add(buyPrice);
		Simulation._ownedPortIds.Add(port);
		Simulation._ownedSalePrices.Add(0);
		Simulation._ownedFileIds.Add(fileId);
		Simulation._propertiesSimilarOwned[prop]++;
	}

	/// <summary>Removes the owned property at index from the five lists and the similar count.</summary>
	public void removeFromProperties(int index) {
		int prop = Simulation._ownedPropertyIds[index];
		Simulation._ownedPropertyIds.RemoveAt(index);
		Simulation._ownedBuyPrices.RemoveAt(index);
		Simulation._ownedPortIds.RemoveAt(index);
		Simulation._ownedSalePrices.RemoveAt(index);
		Simulation._ownedFileIds.RemoveAt(index);
		Simulation._propertiesSimilarOwned[prop]--;
	}

	// ------------------------------------------------------------------ prices

	/// Price of a boat per point of its cost rating (BoatValues.boatValues[3], 1 upward): no
	/// caller or string fixes it, so the price is linear in the rating.
	public const int BoatPricePerCost = 5000;

	public int calculateBoatPrice(int cost) {
		return cost * BoatPricePerCost;
	}

	/// <summary>A boat sells for 60% of what was paid, as properties do in BID_Other.</summary>
	public int calculateBoatPriceForSale(int cost, int buyPrice) {
		return (int)(buyPrice * 0.6f);
	}

	/// <summary>A boat's licence income per docking: 2% of its price (plainest rule, not fixed by any caller).</summary>
	public int calculateBoatPriceForRent(int cost) {
		return calculateBoatPrice(cost) / 50;
	}

	/// <summary>
	/// Rent of a property type in a town: the base rent, plus half of it times a tenth of the town
	/// reputation (the form of BID_Property's town bonus on the price), plus a tenth of it per
	/// similar property owned. The two bonuses are kept in _increaseByTownStr and
	/// _increaseBySimilarStr for BID_Property's advice.
	/// </summary>
	public int calculatePriceForRent(int prop, int townRep) {
		int rent = Simulation._propertiesRentCost[prop];
		int byTown = townRep > 0 ? Mathf.CeilToInt(rent * 0.5f * townRep / 10f) : 0;
		int similar = Simulation._propertiesSimilarOwned[prop];
		int bySimilar = Mathf.CeilToInt(rent * 0.1f * similar);
		Simulation._increaseByTownStr = byTown + StartGame.moneySymbol;
		Simulation._increaseBySimilarStr = bySimilar + StartGame.moneySymbol;
		return rent + byTown + bySimilar;
	}

	/// <summary>
	/// Mooring fee of a port: 20 plus 5 per point of town reputation (busier towns cost more; no
	/// caller fixes it).
	/// </summary>
	public int calculatePortFee(int port) {
		return 20 + 5 * Simulation._portsReputation[port];
	}

	// ------------------------------------------------------------------ modes

	/// <summary>
	/// Shows the controls the current state asks for: none in port, the throttle while docking or
	/// on a motor boat, the sail winch on a sailboat (type 1) under sail.
	/// </summary>
	public void setControls() {
		if (Simulation._mode_port)
			setControlAllOff();
		else if (Simulation._mode_docking || Simulation._boat_type != 1 || !Simulation._mode_sailing)
			ShowControls(true, false);
		else
			ShowControls(false, true);
	}

	public void setControlAllOff() {
		ShowControls(false, false);
	}

	/// <summary>Back under sail: the sail winch for a sailboat, the throttle for any other boat.</summary>
	public void setSailingMode() {
		Simulation._mode_sailing = true;
		ShowControls(Simulation._boat_type != 1, Simulation._boat_type == 1);
	}

	/// <summary>Leaving a dock: the throttle, whatever the boat (sailboats motor in port).</summary>
	public void setDockingMode() {
		ShowControls(true, false);
	}

	static void ShowControls(bool throttle, bool winch) {
		SetActive(Simulation._throttleBase, throttle);
		SetActive(Simulation._throttle, throttle);
		SetActive(Simulation._throttleHandle, throttle);
		SetActive(Simulation._winchBase, winch);
		SetActive(Simulation._winch, winch);
	}

	static void SetActive(GameObject go, bool on) {
		if (go != null)
			go.SetActiveRecursively(on);
	}

	/// <summary>
	/// Lowers a sailboat's sails (Navigate._boat_animation 10 through Sailboat.adjust_sails) and
	/// stops it; Navigate leaves the speed alone while the value is above 9.
	/// </summary>
	public IEnumerator bringSailsDown() {
		Sailboat sails = PlayerSails();
		if (sails == null)
			yield break;
		Navigate._boat_animation = 10;
		sails.adjust_sails();
		Simulation._target_speed = 0;
		yield return new WaitForSeconds(sailsTime);
	}

	/// <summary>
	/// Raises a sailboat's sails (_boat_animation 11), then hands the boat back to Navigate (0 lets
	/// it pick the tack) unless the sails were lowered again meanwhile.
	/// </summary>
	public IEnumerator bringSailsUp() {
		Sailboat sails = PlayerSails();
		if (sails == null)
			yield break;
		Navigate._boat_animation = 11;
		sails.adjust_sails();
		yield return new WaitForSeconds(sailsTime);
		if (Navigate._boat_animation == 11)
			Navigate._boat_animation = 0;
	}

	static Sailboat PlayerSails() {
		if (Simulation._boat == null || Simulation._boat_type != 1)
			return null;
		Sailboat sails = Simulation._boat.GetComponent<Sailboat>();
		// Sailboat finds its sails in OnEnable, so only an enabled one can animate them.
		return sails != null && sails.enabled ? sails : null;
	}

	/// <summary>Activates the mission object of _missionId (0..3).</summary>
	public void enableMissionObject() {
		GameObject mission = MissionObject(Simulation._missionId);
		if (mission != null)
			mission.active = true;
	}

	/// <summary>Ends any mission: every mission object off and _missionId back to -1 (none).</summary>
	public void disableMissionObject() {
		for (int i = 0; i < 4; i++) {
			GameObject mission = MissionObject(i);
			if (mission != null)
				mission.active = false;
		}
		Simulation._missionId = -1;
	}

	static GameObject MissionObject(int id) {
		switch (id) {
			case 0: return Simulation._mission0;
			case 1: return Simulation._mission1;
			case 2: return Simulation._mission2;
			case 3: return Simulation._mission3;
			default: return null;
		}
	}

	/// <summary>
	/// Before the boat is moved elsewhere: the menu is closed, buy-boat mode left, the anchor
	/// button cleared and the boat stopped with the throttle at neutral.
	/// </summary>
	public void teleportingTasks() {
		if (Simulation._mode_menu)
			Simulation.KeyPress_inst.hideMenu();
		Simulation._mode_buyBoat = false;
		Simulation._b_anchor = 0;
		Simulation._target_speed = 0;
		Simulation._current_speed = 0;
		ThrottleHandler.throttleIndicator = 0;
	}

	public void SetLayerRecursively(GameObject go, int layer) {
		if (go == null)
			return;
		go.layer = layer;
		foreach (Transform child in go.transform)
			SetLayerRecursively(child.gameObject, layer);
	}

	// ------------------------------------------------------------------ messages

	/// <summary>
	/// Shows a help text once per career: the key is added to _player_tutorial_level, which
	/// SavePrefs keeps as "Player Level".
	/// </summary>
	public void Message_Help(string key, string text) {
		string shown = Simulation._player_tutorial_level ?? "";
		if (shown.Contains(key))
			return;
		Simulation._player_tutorial_level = shown + key;
		Message_Help_Always(text);
	}

	public void Message_Help_Always(string text) {
		Simulation.Messages_inst.AddMessage(text);
	}

	/// <summary>The tutorial's text while the tutorial runs, else the help text once per key.</summary>
	public void Message_Help_Or_Tutorial(string key, string help, string tut) {
		if (Simulation._tutorial_mode)
			Message_Help_Always(tut);
		else
			Message_Help(key, help);
	}

	/// <summary>
	/// A tutorial text shown after delay seconds, only if the tutorial was on when it was asked
	/// for (BID_Passenger asks, then ends the tutorial).
	/// </summary>
	public IEnumerator Message_Tutorial(string text, float delay) {
		bool tutorial = Simulation._tutorial_mode;
		yield return new WaitForSeconds(delay);
		if (tutorial)
			Message_Help_Always(text);
	}

	/// <summary>Plays a clip once at a position and volume, at once.</summary>
	public void PlayAudioClip(AudioClip clip, Vector3 position, float volume) {
		AudioSource.PlayClipAtPoint(clip, position, volume);
	}
}
