using UnityEngine;
using System.Collections;

/// <summary>
/// The pause menu of the game scene, opened and closed with Escape. While it is open game time stands
/// still (Time.timeScale 0) and the HUDs, which test _IsGamePaused, draw nothing. "Back to menu" asks
/// first; then it saves the game (not in port), has the loaded zones drop out (_UnloadTerrains, read by ZoneCheck)
/// and loads the menu scene (scene 0) with StartGame._backFromGame set, so the menu comes back to the
/// continue choice and Simulation restores the save when the player goes on.
/// </summary>
[System.Serializable]
public class Pause : MonoBehaviour
{
	[System.NonSerialized]
	public static bool _IsGamePaused;
	[System.NonSerialized]
	public static bool _UnloadTerrains;
	public GUISkin hudSkin;
	bool asking;
	string status;

	public void Awake()
	{
		_IsGamePaused = false;
		_UnloadTerrains = false;
	}

	public void Update()
	{
		// Once leaving has begun there is no way back.
		if (!Input.GetKeyDown(KeyCode.Escape) || status != null)
			return;
		if (_IsGamePaused)
			Continue();
		else
		{
			_IsGamePaused = true;
			asking = false;
			Time.timeScale = 0;
		}
	}

	void Continue()
	{
		_IsGamePaused = false;
		Time.timeScale = 1;
	}

	public void OnGUI()
	{
		if (!_IsGamePaused)
			return;
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 1600f, Screen.height / 1200f, 1));
		GUI.skin = hudSkin;
		GUI.depth = -3;
		if (status != null)
			GUI.Label(new Rect(550, 560, 500, 80), status, "fntWhiteBoldCenter");
		else if (!asking)
		{
			if (GUI.Button(new Rect(650, 500, 300, 60), StartGame.str_Continue))
				Continue();
			else if (GUI.Button(new Rect(650, 580, 300, 60), StartGame.str_backToMenu))
				asking = true;
		}
		else
		{
			GUI.Label(new Rect(550, 440, 500, 80), StartGame.str_areYouSure, "fntWhiteBoldCenter");
			if (GUI.Button(new Rect(650, 540, 300, 60), StartGame.str_backToMenu))
				StartCoroutine(BackToMenu());
			else if (GUI.Button(new Rect(650, 620, 300, 60), StartGame.str_Continue))
				Continue();
		}
	}

	IEnumerator BackToMenu()
	{
		// Started from OnGUI: the message is drawn in the next frame's pass, before the save.
		status = StartGame.str_savingPreferences;
		yield return null;
		yield return null;
		// Like the checkpoints, no save in port: the dock camera and port would come back at sea. What came
		// since the last save is lost then, as str_areYouSure warns.
		if (!Simulation._mode_port && !Simulation._mode_docking)
			Simulation.Functions_inst.SavePrefs();
		status = StartGame.str_exiting;
		// ZoneCheck drops a loaded zone over two frames after it sees the flag.
		_UnloadTerrains = true;
		for (int i = 0; i < 4; i++)
			yield return null;
		// The bundles the game scene loaded would block loading them again when the player goes on.
		foreach (AssetBundle bundle in new AssetBundle[] { Simulation._currentBoatBundle, Simulation._missionAreas, Simulation._pirateAreas, Simulation._serviceAreas, Simulation._npcAreas })
			if (bundle != null)
				bundle.Unload(false);
		Simulation._currentBoatBundle = Simulation._missionAreas = Simulation._pirateAreas = Simulation._serviceAreas = Simulation._npcAreas = null;
		StartGame._backFromGame = true;
		Continue();
		Application.LoadLevel(0);
	}
}
