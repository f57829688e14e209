using UnityEngine;
using System.Collections;

/// <summary>
/// The treasure hunt. Each offerInterval of free sailing counts Simulation._treasureTimes down (Simulation
/// rolls 3 to 7), and at zero the quest is offered (BID_Other.showTreasure). Accepting places a
/// "TreasureSpot" at sea for the radar (setRandomTreasurePosition) and starts treasure mode
/// (goForTreasure). At the spot the dive button starts the dive; the treasure lies on the sea floor near
/// the spot, at _targetTreasure (x, z), where Dive's compass points. Coming within findDistance of it
/// finds it and pays _treasureMoney. The dive ends there, by the button or when the air runs out
/// (backToBoat), and the quest ends with it.
/// </summary>
[System.Serializable]
public class Treasure : MonoBehaviour
{
	public Texture2D[] treasurePics;
	// The spot prefab, tagged "TreasureSpot": a TreasureZone trigger with a "TreasureLabel" child.
	public GameObject treasureSpot;
	public float minDistance = 250f;
	public float maxDistance = 600f;
	public float targetSpread = 30f;
	public float findDistance = 3f;
	public float offerInterval = 60f;
	int cameraBeforeDive = 3;

	public void Start()
	{
		StartCoroutine(offerQuest());
	}

	IEnumerator offerQuest()
	{
		while (true)
		{
			yield return new WaitForSeconds(offerInterval);
			// Counted only while sailing free: no passenger, mission, hunt, dive, menu, auction or wreck.
			if (!Simulation._mode_sailing || Simulation._mode_port || Simulation._mode_docking || Simulation._mode_menu || Simulation._mode_treasure || Simulation._mode_dive
				|| Simulation._mode_pirate || Simulation._mode_storm || Simulation._mode_preview || Simulation._missionId != -1
				|| Simulation._destination_port != -1 || Simulation._tutorial_mode || Simulation._player_damage >= 0 || Pause._IsGamePaused
				|| Simulation.BIDProperty_inst.gameObject.active)
				continue;
			if (--Simulation._treasureTimes > 0)
				continue;
			Simulation._treasureTimes = Random.Range(3, 8);
			Simulation.BIDOther_inst.gameObject.active = true;
			Simulation.BIDOther_inst.StartCoroutine(Simulation.BIDOther_inst.showTreasure());
		}
	}

	public string pickTreasureText()
	{
		string[] texts = { StartGame.str_treasure0, StartGame.str_treasure1, StartGame.str_treasure2, StartGame.str_treasure3,
			StartGame.str_treasure4, StartGame.str_treasure5, StartGame.str_treasure6 };
		return texts[Simulation._treasureStoriesIndex];
	}

	public Texture2D pickTreasurePic()
	{
		return treasurePics[Simulation._treasureStoriesIndex];
	}

	public IEnumerator setRandomTreasurePosition()
	{
		// A point a frame until one lies on open water, with no land above the sea there.
		Vector3 spot = Vector3.zero;
		for (int tries = 0; tries < 20; tries++)
		{
			spot = Simulation._boat.transform.position + Quaternion.Euler(0, Random.Range(0f, 360f), 0) * Vector3.forward * Random.Range(minDistance, maxDistance);
			spot.y = 0;
			RaycastHit hit;
			if (!Physics.Raycast(spot + Vector3.up * 500, Vector3.down, out hit, 1000) || hit.point.y < -2)
				break;
			yield return null;
		}
		Simulation._treasurePosition = spot;
		Vector2 offset = Random.insideUnitCircle * targetSpread;
		Simulation._targetTreasure = new Vector2(spot.x + offset.x, spot.z + offset.y);
		GameObject zone = Instantiate(treasureSpot, spot, Quaternion.identity) as GameObject;
		zone.tag = "TreasureSpot";
	}

	public void goForTreasure()
	{
		Simulation._mode_treasure = true;
		// The radar button, off, as missions give it.
		Simulation._b_radar = 1;
		if (Simulation._mode_menu)
			Simulation.KeyPress_inst.hideMenu();
		Simulation.PopUp_inst.StartCoroutine(Simulation.PopUp_inst.Show_Immediate(StartGame.str_treasureSeek));
	}

	public IEnumerator dive()
	{
		if (Simulation._mode_dive)
			yield break;
		// _mode_dive first: Dive's coroutines run while it is set.
		Simulation._mode_dive = true;
		Simulation._b_dive = 2;
		Simulation._target_speed = 0;
		Simulation._current_speed = 0;
		Simulation.Functions_inst.setControlAllOff();
		cameraBeforeDive = Simulation._cameraIndex;
		// Dive.OnEnable puts the diver by the boat and turns to the underwater and swim cameras.
		Simulation._dive.active = true;
		while (Simulation._b_dive == 2)
		{
			yield return null;
			if (Simulation._swimmer == null)
				continue;
			Vector3 at = Simulation._swimmer.transform.position;
			if (Vector2.Distance(new Vector2(at.x, at.z), Simulation._targetTreasure) <= findDistance)
				yield return StartCoroutine(backToBoat(0));
		}
	}

	/// <summary>
	/// Ends the dive: 0 when the treasure is found (the reward is paid), 1 from the HUD button, 2 when
	/// the air has run out. The diver is taken away behind a fade and the hunt is over.
	/// </summary>
	public IEnumerator backToBoat(int reason)
	{
		// Once only, when the find, the button and the air run out meet.
		if (Simulation._b_dive != 2)
			yield break;
		Simulation._b_dive = 0;
		Simulation.Fader_inst.StartCoroutine(Simulation.Fader_inst.FadeOneSecond());
		yield return new WaitForSeconds(1);
		Simulation._mode_dive = false;
		Simulation._dive.active = false;
		Simulation._swimGroup.GetComponent<Swim>().enabled = false;
		Simulation._swimGroup.GetComponent<AudioSource>().enabled = false;
		Destroy(Simulation._swimmer);
		Simulation._swimmer = null;
		Simulation._caustics.active = false;
		// The surface settings back, as CameraUnderwater gives them when its camera comes up.
		CameraUnderwater._underwater = false;
		Simulation._camera_inner.GetComponent<CameraUnderwater>().setOverwater();
		Simulation.activateCamera(StartGame._game_style);
		Simulation._camera.transform.position = Simulation._boat.transform.TransformPoint(0, 4, -30);
		Simulation._camera.transform.LookAt(Simulation._boat.transform.position);
		Cameras.SelectCamera(cameraBeforeDive);
		Simulation.Performance_inst.StartCoroutine(Simulation.Performance_inst.PerformanceTweaks());
		Simulation.Functions_inst.setControls();
		string message = reason == 1 ? StartGame.str_diveAborted : StartGame.str_outofoxygene;
		if (reason == 0)
		{
			Simulation.Functions_inst.StartCoroutine(Simulation.Functions_inst.setMoney(int.Parse(Simulation._player_money) + Simulation._treasureMoney));
			message = string.Format(StartGame.str_diveSuccess, Simulation._treasureMoney + StartGame.moneySymbol);
		}
		Simulation.PopUp_inst.StartCoroutine(Simulation.PopUp_inst.Show_Immediate(message));
		GameObject spot = GameObject.FindWithTag("TreasureSpot");
		if (spot != null)
			spot.GetComponent<TreasureZone>().cancelTreasure();
	}
}
