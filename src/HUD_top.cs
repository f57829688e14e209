/*
 * Draws the top HUD strip with Unity's immediate-mode GUI. It shows either an info bar of player
 * stats with hover tooltips or a row of menu tabs that open other panels, plus bars for damage and
 * reputation. Layout is in a fixed 1600x1200 space that OnGUI scales to the real screen.
 * Coroutines run the timed parts: the periodic and forced checkpoint saves, three-second messages,
 * the short collision flash and the slide animation that swaps the info bar for the menu. Much of
 * the state is read from and written to static fields on Simulation and related classes.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HUD_top : MonoBehaviour {
public Texture2D HUDInfo;
public Texture2D HUDInfo_damage;
public Texture2D HUDMenu;
public Texture2D bar_bground;
public Texture2D bar;
public Texture2D barHighlight;
[System.NonSerialized]
public static string fontType = "";
[System.NonSerialized]
public static bool _repOn = false;
[System.NonSerialized]
public static bool _outOfBounds = false;
public GUISkin hudSkin;
/// <summary>
/// Each tab field picks how Menu_HUD draws that tab: 1 is a clickable tab, 2 is the highlighted
/// active tab, and any other value draws nothing.
/// </summary>
public int map;
public int forecast;
public int rank;
public int sell;
public int skipper_stat;
public int property;
public int boat;
public int treasure;
public int expenses;
public bool collideOn;
private float alpha = 0.0f;
private bool save_game = false; 
private bool only_port = false;
/// <summary>
/// Hover areas for the six info counters in native coordinates, all at y 0 and 43 high, so they
/// don't follow _hudTopPos as it slides.
/// </summary>
private Rect rect1;
private Rect rect2;
private Rect rect3;
private Rect rect4;
private Rect rect5;
private Rect rect6;
/// <summary>
/// Scale from the 1600x1200 layout to the screen, set once in Start. On an 800x600 screen both are
/// 0.5, so a label at x 424 lands at 212 pixels.
/// </summary>
public float ratio_x;
public float ratio_y;
private float nativeVerticalResolution = 1200.0f;
private float nativeHorizontalResolution = 1600.0f;


public void Start () {
	fontType = "topDigital";
	rect1 = new Rect (0, 0, 92, 43);
	rect2 = new Rect (168, 0, 92, 43);
	rect3 = new Rect (360, 0, 92, 43);
	rect4 = new Rect (1092, 0, 92, 43);
	rect5 = new Rect (1260, 0, 92, 43);
	rect6 = new Rect (1425, 0, 92, 43);

	// Screen.width is an int, but the divisor is a float, so the result keeps its fraction.
	ratio_x = Screen.width/nativeHorizontalResolution;
	ratio_y = Screen.height/nativeVerticalResolution;
}

public void OnEnable () {
	// Resets every flag on enable, so a message or flash cut off by OnDisable stopping its
	// coroutine never stays on screen.
	collideOn = false;
	_repOn = false;
	save_game = false;
	_outOfBounds = false;
	only_port = false;
	// Started by name with a 60 s step on every enable, as OnDisable stops it. The first save
	// attempt comes after five steps, about five minutes.
	StartCoroutine("checkpointCheck", 60.0f);
}

public void OnDisable () {
	StopAllCoroutines();
}

public void OnGUI () {
	// stop running if the game is paused or in preview mode
	if (Pause._IsGamePaused)
		return;
	if (Simulation._mode_preview)
		return;

	// Every Rect after this is in 1600x1200 units, scaled by the ratios from Start.
	GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3(ratio_x, ratio_y, 1)); 
	GUI.depth = 2;
	GUI.skin = hudSkin;

	// show only port message.
	if (only_port)
		GUI.Label(new Rect(550, 640,500,30), StartGame.str_only_port, "fntWhiteBoldCenter");

	// show that we are saving the game
	if (save_game == true) 
		GUI.Label(new Rect(550, 680,500,30), StartGame.str_checkpoint, "fntWhiteBoldCenter");

	// show "Out of bounds" message.
	if (_outOfBounds)
		GUI.Label(new Rect(550, 680,500,30), StartGame.str_outOfBounds, "fntWhiteBoldCenter");

	// reputation solid bar.
	GUI.DrawTexture(new Rect(0, Simulation._hudTopPos-19, nativeHorizontalResolution, 21), bar_bground, ScaleMode.ScaleToFit, true);
	// collideOn is true only during the 0.3 s started by CollideOn, so the damage bar flashes its
	// highlight texture.
	if (collideOn == true)
		GUI.DrawTexture(new Rect(Simulation._player_damage, Simulation._hudTopPos-16, -Functions.WholeBoat, 14), barHighlight);
	else
		GUI.DrawTexture(new Rect(Simulation._player_damage, Simulation._hudTopPos-16, -Functions.WholeBoat, 14), bar);	
	
	// The reputation bar starts at 1600 minus the reputation value. With reputation 200 it begins
	// at x 1400, so a higher value moves its left edge further left.
	if (_repOn == true)
		GUI.DrawTexture(new Rect(nativeHorizontalResolution - Simulation._player_reputation, Simulation._hudTopPos-16, Functions.MaxReputation, 14), barHighlight);
	else
		GUI.DrawTexture(new Rect(nativeHorizontalResolution - Simulation._player_reputation, Simulation._hudTopPos-16, Functions.MaxReputation, 14), bar);

	// _mode_menu is switched by showMenuHUD and showTopHUD while the strip is off screen, so the
	// texture swap is hidden mid-slide.
	if (Simulation._mode_menu == true) {
		GUI.DrawTexture(new Rect(0,Simulation._hudTopPos, nativeHorizontalResolution, 43), HUDMenu, ScaleMode.ScaleToFit);
		Menu_HUD();
	} else {
		if (collideOn)	// flash if there is collision.
			GUI.DrawTexture(new Rect(0,Simulation._hudTopPos, nativeHorizontalResolution, 43), HUDInfo_damage, ScaleMode.ScaleToFit);
		else
			GUI.DrawTexture(new Rect(0,Simulation._hudTopPos, nativeHorizontalResolution, 43), HUDInfo, ScaleMode.ScaleToFit);
	
		// Each counter is drawn relative to _hudTopPos so it slides with the bar, while its
		// tooltip sits at a fixed y of 58 below the strip.
		GUI.Label(new Rect(76,Simulation._hudTopPos+4,160,36), Simulation._player_money, fontType);
		if (rect1.Contains(Event.current.mousePosition))
			GUI.Label(new Rect(20,58,350,35), StartGame._tooltip1_text, "fntWhiteLeft");
	
		GUI.Label(new Rect(252,Simulation._hudTopPos+4,160,36), Simulation._player_journeys_completed, "topDigital");
		if (rect2.Contains(Event.current.mousePosition))
			GUI.Label(new Rect(188,58,350,35), StartGame._tooltip2_text, "fntWhiteLeft");
		
		GUI.Label(new Rect(424,Simulation._hudTopPos+4,160,36), Simulation._ownedProperties, "topDigital");
		if (rect3.Contains(Event.current.mousePosition))
			GUI.Label(new Rect(380,58,350,35), StartGame._tooltip3_text, "fntWhiteLeft");
		
		GUI.Label(new Rect(1160,Simulation._hudTopPos+4,160,36), CountdownTimer._Timer_text, "topDigital");
		if (rect4.Contains(Event.current.mousePosition))
			GUI.Label(new Rect(1118,58,350,35), StartGame._tooltip4_text, "fntWhiteLeft");
		
		GUI.Label(new Rect(1332,Simulation._hudTopPos+4,160,36), Simulation._player_missions_completed, "topDigital");
		if (rect5.Contains(Event.current.mousePosition))
			GUI.Label(new Rect(1280,58,350,35), StartGame._tooltip5_text, "fntWhiteLeft");
		
		// The last tooltip uses a right-aligned style in a rectangle that ends at x 1590, so its
		// text stays inside the 1600-wide layout.
		GUI.Label(new Rect(1498,Simulation._hudTopPos+4,160,36), TimeOfDay._TimeOfDay_text, "topDigital");
		if (rect6.Contains(Event.current.mousePosition))
			GUI.Label(new Rect(1240,58,350,35), StartGame._tooltip6_text, "fntWhiteRight");
	}
}
// preparing for a checkpoint save.
public IEnumerator checkpointCheck(float waittime) {
	// count is the number of waits since the last save. With a 60 s step the fifth wait, at 300 s,
	// is the first to try a save.
	int count = 0;
 	while (true) {
    	yield return new WaitForSeconds (waittime);
    	count++;
    	// After the fifth step every later step tries again, so a save blocked by any condition
    	// below is retried each minute, not five minutes later.
    	if (count > 4) {
			if (Pause._IsGamePaused)
				continue;
			if (Simulation._b_radar != 0)
				continue;
			if (Simulation._b_anchor != 0)
				continue;
			if (Simulation._missionId != -1)
				continue;
			if (Simulation._mode_pirate)
				continue;
			if (Simulation._mode_dive)
				continue;
			if (Simulation._mode_preview)
				continue;
			if (Simulation._mode_storm)
				continue;
			if (Simulation._mode_treasure)
				continue;
			if (Simulation._player_damage >= 0)
				continue;
			if (Simulation._tutorial_mode)
				continue;
			// only save in these conditions:
			if (Simulation._mode_docking)
				continue;
			if (Simulation._mode_buyBoat)
				continue;
			if (Simulation._mode_port)
				continue;
			// Reaching this point needs every excluding mode off and the damage value below zero.
			// The save runs only if sailing is also on.
			if (Simulation._mode_sailing) {
				save_game = true;
				Simulation.Functions_inst.SavePrefs();
				// Holds the checkpoint text for 3 s, which adds to the time until the next step.
				// Resetting count then needs another five steps before the next save.
				yield return new WaitForSeconds (3);
				save_game = false;
				count = 0;
			}
		}
	}
}
/// <summary>
/// One-shot form of the checkpoint logic, with the same blocking conditions and no step counter. It
/// either saves once with the 3 s message or exits straight away.
/// </summary>
public IEnumerator checkpointCheck_Force() {
	if (Pause._IsGamePaused)
		yield break;
	if (Simulation._b_radar != 0)
		yield break;
	if (Simulation._b_anchor != 0)
		yield break;
	if (Simulation._missionId != -1)
		yield break;
	if (Simulation._mode_pirate)
		yield break;
	if (Simulation._mode_dive)
		yield break;
	if (Simulation._mode_preview)
		yield break;
	if (Simulation._mode_storm)
		yield break;
	if (Simulation._mode_treasure)
		yield break;
	if (Simulation._tutorial_mode)
		yield break;
	// only save in these conditions:
	if (Simulation._mode_docking)
		yield break;
	if (Simulation._mode_buyBoat)
		yield break;
	if (Simulation._mode_port)
		yield break;
	if (Simulation._player_damage >= 0)
		yield break;
	if (Simulation._mode_sailing) {
		save_game = true;
		Simulation.Functions_inst.SavePrefs();
		yield return new WaitForSeconds (3);
		save_game = false;
	}
}
/// <summary>
/// Shows the port-only text for 3 s. Menu_HUD starts it when the boat tab is clicked away from
/// port.
/// </summary>
public IEnumerator BuyOnlyAtPort() {
	only_port = true;
	yield return new WaitForSeconds(3.0f);
	only_port = false;
}
/// <summary>
/// Sets _mode_menu before sliding, so the menu is drawn while the bar moves up to -44 and then back
/// down to 16. Each phase lasts about 0.5 s, since t grows by deltaTime/0.5.
/// </summary>
public IEnumerator showMenuHUD () {
	Simulation._mode_menu = true;
	float t = 0;
	while( t <= 1.0f ) {
		t += Time.deltaTime/0.5f;
		// Lerp runs from the current position, not a fixed start, so the motion slows near the
		// end. From 16 at t 0.5 it gives -14, and the int cast drops any fraction. Lerp clamps t
		// above 1, so the last pass lands exactly on the target.
		Simulation._hudTopPos = (int)Mathf.Lerp (Simulation._hudTopPos, -44, t);
		yield return null;
	}
	t = 0;
	while( t <= 1.0f ) {
		t += Time.deltaTime/0.5f;
		Simulation._hudTopPos = (int)Mathf.Lerp (Simulation._hudTopPos, 16, t);
		yield return null;
	}
}

public IEnumerator showTopHUD () {
	float t = 0;
	while( t <= 1.0f ) {
		t += Time.deltaTime/0.5f;
		Simulation._hudTopPos = (int)Mathf.Lerp (Simulation._hudTopPos, -44, t);
		yield return null;
	}
	// Cleared only after the bar has left the screen, so the info bar replaces the menu out of
	// view.
	Simulation._mode_menu = false;
	t = 0;
	while( t <= 1.0f ) {
		t += Time.deltaTime/0.5f;
		Simulation._hudTopPos = (int)Mathf.Lerp (Simulation._hudTopPos, 16, t);
		yield return null;
	}
}

/// <summary>
/// Runs every OnGUI frame while the menu is shown. A clicked tab closes the current panel through
/// closeHUD, using the tab values from before the click, then opens its own panel. The return stops
/// the remaining tabs from drawing for that frame.
/// </summary>
public void Menu_HUD () {
	if (map == 1) {
		if (GUI.Button(new Rect(12,Simulation._hudTopPos, 100, 40), StartGame.str_TabMap, "tab")) {
			Simulation._click_snd.GetComponent<AudioSource>().Play();
			closeHUD(map, forecast, rank, sell, skipper_stat, property, boat, treasure, expenses);
			Simulation.BIDOther_inst.gameObject.active = true;
			Simulation.BIDOther_inst.StartCoroutine(Simulation.BIDOther_inst.showMap());
			return;
		}
	} else if (map == 2) {
		// While the map tab is active in port, this closes the passenger panel on every GUI frame.
		if (Simulation._mode_port)
			Simulation.BIDPassenger_inst.closeHUD();
		// Active tabs are drawn as buttons whose click result is ignored, so they act as
		// highlighted labels.
		GUI.Button(new Rect(12,Simulation._hudTopPos, 100, 40), StartGame.str_TabMap, "tabFontActive");
	}
	if (forecast == 1) {
		if (GUI.Button(new Rect(134,Simulation._hudTopPos, 100, 40), StartGame.str_TabForecast, "tab")) {
			Simulation._click_snd.GetComponent<AudioSource>().Play();
			closeHUD(map, forecast, rank, sell, skipper_stat, property, boat, treasure, expenses);
			Simulation.BIDOther_inst.gameObject.active = true;
			Simulation.BIDOther_inst.showForecast();
			return;
		}
	} else if (forecast == 2)
		GUI.Button(new Rect(134,Simulation._hudTopPos, 100, 40), StartGame.str_TabForecast, "tabFontActive");
	if (rank == 1) {
		if (GUI.Button(new Rect(258,Simulation._hudTopPos, 100, 40), StartGame.str_TabRank, "tab")) {
			Simulation._click_snd.GetComponent<AudioSource>().Play();
			closeHUD(map, forecast, rank, sell, skipper_stat, property, boat, treasure, expenses);
			Simulation.BIDOther_inst.gameObject.active = true;
			Simulation.BIDOther_inst.showRanking();
			return;
		}
	} else if (rank == 2)
		GUI.Button(new Rect(258,Simulation._hudTopPos, 100, 40), StartGame.str_TabRank, "tabFontActive");
	if (skipper_stat == 1) {
		if (GUI.Button(new Rect(391,Simulation._hudTopPos, 110, 40), StartGame.str_TabSkippers, "tab")) {
			Simulation._click_snd.GetComponent<AudioSource>().Play();
			closeHUD(map, forecast, rank, sell, skipper_stat, property, boat, treasure, expenses);
			Simulation.BIDOther_inst.gameObject.active = true;
			Simulation.BIDOther_inst.StartCoroutine(Simulation.BIDOther_inst.showSkippersStats());
			return;
		}
	} else if (skipper_stat == 2)
		GUI.Button(new Rect(391,Simulation._hudTopPos, 110, 40), StartGame.str_TabSkippers, "tabFontActive");
	if (sell == 1) {
		if (GUI.Button(new Rect(1100,Simulation._hudTopPos, 110, 40), StartGame.str_TabSell, "tab")) {
			Simulation._click_snd.GetComponent<AudioSource>().Play();
			closeHUD(map, forecast, rank, sell, skipper_stat, property, boat, treasure, expenses);
			Simulation.BIDOther_inst.gameObject.active = true;
			Simulation.BIDOther_inst.showSelling();
			return;
		}
	} else if (sell == 2)
		GUI.Button(new Rect(1100,Simulation._hudTopPos, 110, 40), StartGame.str_TabSell, "tabFontActive");
	if (boat == 1) {
		if (GUI.Button(new Rect(1240,Simulation._hudTopPos, 100, 40), StartGame.str_TabBoatBuy, "tab")) {
			Simulation._click_snd.GetComponent<AudioSource>().Play();
			closeHUD(map, forecast, rank, sell, skipper_stat, property, boat, treasure, expenses);
			// Away from port, buying is blocked: every tab is reset to clickable, the port-only
			// message starts and the menu is hidden. There is no return here, so the remaining
			// tabs still draw this frame.
			if (!Simulation._mode_port) {
				map = 1;
				forecast = 1;
				rank = 1; 
				sell = 1;
				skipper_stat = 1;
				property = 1;
				boat = 1;
				treasure = 1;
				expenses = 1;
				StartCoroutine ("BuyOnlyAtPort");
				// also need to close the menu and allow time to play 3 seconds of text.
				Simulation.KeyPress_inst.hideMenu();
			} else {
				Simulation.BIDBoat_inst.gameObject.active = true;
				Simulation.BIDBoat_inst.showSelection();
				Simulation.BIDOther_inst.gameObject.active = false;
				return;
			}
		}
	} else if (boat == 2)
		GUI.Button(new Rect(1240,Simulation._hudTopPos, 100, 40), StartGame.str_TabBoatBuy, "tabFontActive");
	if (treasure == 1) {
		// Outside treasure mode the tab is greyed out and its click result is ignored.
		if (!Simulation._mode_treasure) {
			GUI.Button(new Rect(1365,Simulation._hudTopPos, 100, 40), StartGame.str_TabTreasure, "tabFontInactive");
		} else if (GUI.Button(new Rect(1365,Simulation._hudTopPos, 100, 40), StartGame.str_TabTreasure, "tab")) {
			Simulation._click_snd.GetComponent<AudioSource>().Play();
			closeHUD(map, forecast, rank, sell, skipper_stat, property, boat, treasure, expenses);
			Simulation.BIDOther_inst.gameObject.active = true;
			Simulation.BIDOther_inst.StartCoroutine(Simulation.BIDOther_inst.showTreasure());
			return;
		}
	} else if (treasure == 2) {
		GUI.Button(new Rect(1365,Simulation._hudTopPos, 100, 40), StartGame.str_TabTreasure, "tabFontActive");
	}
	if (expenses == 1) {
		if (GUI.Button(new Rect(1488,Simulation._hudTopPos, 100, 40), StartGame.str_TabExpenses, "tab")) {
			Simulation._click_snd.GetComponent<AudioSource>().Play();
			closeHUD(map, forecast, rank, sell, skipper_stat, property, boat, treasure, expenses);
			Simulation.BIDOther_inst.gameObject.active = true;
			Simulation.BIDOther_inst.showExpenses();
		}
	} else if (expenses == 2)
		GUI.Button(new Rect(1488,Simulation._hudTopPos, 100, 40), StartGame.str_TabExpenses, "tabFontActive");
}

/// <summary>
/// The parameters hide the fields of the same name and use the values Menu_HUD passes in. Checks
/// run in order, so if any of the listed panel tabs is active, the boat and treasure cases are
/// skipped. For example, boat 2 with map 1 closes the boat panel and hides the other one.
/// </summary>
public void closeHUD(int map, int forecast, int rank, int sell, int skipper_stat, int property, int boat, int treasure, int expenses)
{
	if(map == 2 || forecast == 2 || rank == 2 || sell == 2 || expenses == 2 || skipper_stat == 2) {
		Simulation.BIDOther_inst.closeHUD();
		Simulation.BIDBoat_inst.gameObject.active = false;
	} else if(boat == 2) {
		Simulation.BIDBoat_inst.closeHUD();
		Simulation.BIDOther_inst.gameObject.active = false;
	} else if (treasure == 2) {
		Simulation.BIDBoat_inst.gameObject.active = false;
		Simulation.BIDOther_inst.gameObject.active = false;
	}
}

/// <summary>
/// Sets the flag for the damage-bar flash and the damage texture, then clears it 0.3 s later.
/// </summary>
public IEnumerator CollideOn() {
	collideOn = true;
	yield return new WaitForSeconds(0.3f);
	collideOn = false;
}
}
