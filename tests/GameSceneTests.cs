// Issue 5's jobs through the player (the menu's new career and continue, then typed input in the game scene):
// the start of a career and its tutorial, continue, sailing a motor boat and a sailboat, time and weather,
// collisions, sinking, out of bounds and reset, the checkpoint, the world around; then the rules under them.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the whole player with scripted input and then checks the Simulation statics, the GUI
/// lines the Host drew and the log each run returns. Scripts are built from shared fragments.
/// NewCareer reaches the game scene, Save walks back to the menu and so writes the store, and
/// Continue starts again on that same store. Continued chains them: one run saves, edit rewrites
/// store keys, and a second run continues from there. Play returns with the scene still loaded, so
/// many tests keep stepping it with Host.Run, HoldButton or SendMessage before asserting. Dispose
/// puts back the statics the tests change, so later tests in the same process don't inherit them.
/// </summary>
public class GameSceneTests : IDisposable
{
    /// <summary>
    /// Captured at construction so that Dispose can put it back after a test has swapped in its own
    /// StringWriter to catch only part of a run.
    /// </summary>
    readonly TextWriter console = Host.Log;

    /// <summary>Leaves the statics these tests set as a run leaves them, for the tests that follow.</summary>
    public void Dispose()
    {
        Host.Log = console;
        // The collision test turns port mode on to show that the port takes no damage; left on,
        // later runs would start in port mode.
        Simulation._mode_port = false;
        // -547 is the baseline the damage tests measure from: the reef adds 30 to it, a tow sets
        // it back, and 0 or more reads as sunk.
        Simulation._player_damage = -547;
        StartGame._backFromGame = false;
        // Two tests pin the seed (5 here, 4 in MissionTests); a seed from the tick count undoes
        // that for whatever runs next.
        UnityEngine.Random.seed = Environment.TickCount;
    }

    /// <summary>
    /// Picks the man, names him, confirms with Return, then starts a new career; the waits let the
    /// menu and the scene load finish before the next command.
    /// </summary>
    const string NewCareer = "mouse maleHero\ntype Skipper\nkey Return\nwait 5\nsend MenuGUI StartNewCareer\nwait 9\n";
    /// <summary>
    /// Skips the tutorial, opens the in-game menu with Escape and clicks back-to-menu twice. Tests
    /// that have already skipped the tutorial take the part from "key" on.
    /// </summary>
    static readonly string Save = "click bidSkipButton\nwait 1\nkey Escape\nclick " + StartGame.str_backToMenu + "\nclick " + StartGame.str_backToMenu + "\nwait 3\n";
    const string Continue = "send MenuGUI StartOldGame\nwait 12\n";

    /// <summary>
    /// Each call gives a new directory, so two runs share a store only when a test passes them the
    /// same path.
    /// </summary>
    static string NewPrefs() { return Path.Combine(Path.GetTempPath(), "scene-" + Guid.NewGuid(), "prefs"); }

    /// <summary>A run of the player as a new process starts it (the game's statics as they start).</summary>
    static string Play(string script, string prefs = null) { return PlayerRun.Run(script, prefs ?? NewPrefs()); }

    /// <summary>A saved career (new career, saved on the way back to the menu), changed by edit, then continued with script.</summary>
    static string Continued(Action edit, string script)
    {
        string prefs = NewPrefs();
        Play(NewCareer + Save, prefs);
        edit();
        // Flushes the edits to the store so that the second run, which starts as a new process,
        // reads them.
        PlayerPrefs.Save();
        return Play(Continue + script, prefs);
    }

    /// <summary>
    /// Multi-line text is searched in the form it is drawn on one GUI line, with each line break
    /// written as " / ". This is a substring match, while Line needs the whole GUI line.
    /// </summary>
    static bool Drawn(string text) { return Host.GuiLines.Any(l => l.Contains(text.Trim().Replace("\n", " / "))); }
    static bool Line(string line) { return Host.GuiLines.Contains(line); }
    /// <summary>
    /// Keeps only x and z, so that position checks ignore the height the boat floats at.
    /// </summary>
    static Vector2 Flat(Vector3 v) { return new Vector2(v.x, v.z); }

    [Fact]
    public void NewCareerStartsTheGameWithTheTutorialDialog()
    {
        // The returned log is searched for the start message; the rest of the checks read the
        // statics the run leaves behind.
        string log = Play(NewCareer);
        Assert.Contains("SIMULATION. New game", log);
        Assert.Equal("4000", Simulation._player_money);
        Assert.Equal(40, Simulation._player_reputation);
        Assert.Equal(1, Simulation._dayNum);
        Assert.True(Simulation._tutorial_mode);
        // The order matters: the boat list is compared item by item.
        Assert.Equal(new[] { "TOURISTBOAT", "POWERBOAT-1", "POWERBOAT-2", "SAILBOAT-1", "SAILBOAT-2" }, Simulation._boatName);
        Assert.Equal("TOURISTBOAT(Clone)", Simulation._boat.name);
        // The skipper must be a child of the boat's transform, so he moves with it.
        Assert.Equal(Simulation._boat.transform, Simulation._skipper.transform.parent);
        Assert.All(new[] { Simulation._missionAreas, Simulation._pirateAreas, Simulation._serviceAreas, Simulation._npcAreas }, Assert.NotNull);
        // An alpha of 0 means the fade-in has finished by the end of the script.
        Assert.Equal(0f, Simulation.Fader_inst.alpha);
        Assert.True(Drawn(StartGame.str_tutorial_title) && Drawn("<bidAcceptButton>") && Drawn("<bidSkipButton>") && Drawn("4000"));
    }

    [Fact]
    public void TutorialAcceptTakesTheBoatToPort25WithTheTimerAndSkipStartsTheHelp()
    {
        // Accepting the tutorial sets port 25 as the destination and starts the countdown; three
        // seconds later the boat is still at its start point.
        Play(NewCareer + "click bidAcceptButton\nwait 3\n");
        Assert.Equal(25, Simulation._destination_port);
        Assert.Equal(new Vector2(-696.18f, 1230f), Flat(Simulation._boat.transform.position), new Near(1f));
        // The 2000-second timer has run for about three seconds, so the range allows for frame
        // timing.
        Assert.InRange(Simulation._player_time_remaining, 1990, 2000);
        // The text starts with whole minutes: 1990 to 2000 seconds divided by 60 gives 33.
        Assert.StartsWith("33:", CountdownTimer._Timer_text);
        Assert.InRange(Simulation._distanceToDestination, 120, 135);

        // A separate run, so the skip path starts from the same fresh state as the accept path.
        Play(NewCareer + "click bidSkipButton\nwait 6\n");
        Assert.False(Simulation._tutorial_mode);
        Assert.Equal(-1, Simulation._destination_port);
        Assert.True(Drawn(StartGame.str_tutorial_1));
    }

    [Fact]
    public void ContinueLoadsTheSavedGameAtRest()
    {
        // The first save click is dropped from Save because the tutorial was skipped at the start.
        // Six seconds at full throttle move the boat away from its start before it is saved and
        // continued.
        string log = Play(NewCareer + "click bidSkipButton\naxis Vertical 1 6\nwait 6\n" + Save.Substring(Save.IndexOf("key")) + Continue);
        Assert.Contains("SIMULATION. Back from menu", log);
        Vector2 saved = new Vector2(PlayerPrefs.GetFloat("Player Position X"), PlayerPrefs.GetFloat("Player Position Z"));
        // Without this, the position check below could pass only because the boat had never left
        // its start point.
        Assert.True(Vector2.Distance(saved, new Vector2(-533, 1552)) > 5);
        // The continued boat stands where the store says it was saved, within one unit.
        Assert.Equal(saved, Flat(Simulation._boat.transform.position), new Near(1f));
        // The throttle comes back at neutral, and so does the speed it sets.
        Assert.Equal(0f, ThrottleHandler.throttleIndicator);
        Assert.True(Simulation._current_speed < 1f);
        Assert.Equal("4000", Simulation._player_money);
    }

    [Fact]
    public void ThrottleAndSteeringMoveTheMotorBoatAndTheHudShowsIt()
    {
        // Full throttle for 6 seconds, and steering right for 3 of them.
        Play(NewCareer + "click bidSkipButton\naxis Vertical 1 6\naxis Horizontal 1 3\nwait 6\n");
        // The indicator is compared to one decimal place: six seconds of full throttle leave it at
        // 50.
        Assert.Equal(50f, ThrottleHandler.throttleIndicator, 1);
        // At that throttle the target speed equals the whole-number part of the maximum speed.
        Assert.Equal((int)Simulation._max_speed, Simulation._target_speed);
        Assert.True(Vector2.Distance(Flat(Simulation._boat.transform.position), new Vector2(-533, 1552)) > 5);
        // The heading must have turned away from its start into this range of yaw angles.
        Assert.InRange(Simulation._boat.transform.eulerAngles.y, 152f, 300f);
        Assert.True(HUD_indicators.current_speed_needle > 60);
        // The throttle slider and the wind-speed label must both be drawn as whole GUI lines.
        Assert.True(Line("[slider] 50") && Line("[label] " + Weather._wind_speed));
        // Holding Neutral for a tenth of a second, then 4 seconds of running, must bring the
        // target to 0 and let the boat coast almost to a stop.
        Host.HoldButton("Neutral Speed", 0.1f);
        Host.Run(4f);
        Assert.Equal(0f, Simulation._target_speed);
        Assert.True(Simulation._current_speed < 1f);
    }

    [Fact]
    public void TheSailboatsWinchAndTheWindSetItsSpeed()
    {
        // The boat name and Boat Type 1 make the continued run load a sailboat; "button Firm Sails
        // 3" holds the button for 3 seconds.
        Continued(() => { PlayerPrefs.SetString("Player Boat", "SAILBOAT-1"); PlayerPrefs.SetInt("Boat Type", 1); }, "button Firm Sails 3\nwait 3\n");
        Assert.Equal("SAILBOAT-1(Clone)", Simulation._boat.name);
        // Three seconds of Firm Sails read 12. One second of Loosen Sails, checked below, reads 8.
        // Both match a rate of 4 a second, compared with no decimal places.
        Assert.Equal(12f, WinchHandler.winchIndicator, 0);
        Assert.Equal(4, Navigate._adjust_sail);
        Assert.True(Simulation._target_speed > 0 && Simulation._current_speed > 0);
        // A sailboat's maximum speed is its own b_MaxSpeed plus the weather boost, compared to 3
        // decimal places.
        Assert.Equal(Simulation._boat.GetComponent<MoveBoat>().b_MaxSpeed + Weather._weather_boost, Simulation._max_speed, 3);
        Assert.True(Line("[label] " + StartGame.str_Trimming));
        Host.HoldButton("Loosen Sails", 1f);
        Host.Run(1.1f);
        Assert.Equal(8f, WinchHandler.winchIndicator, 0);
        float before = Simulation._target_speed;
        // Half a second into holding the brake, the target speed must already be below its value
        // before the brake.
        Host.HoldButton("Break (Sailboats)", 1f);
        Host.Run(0.5f);
        Assert.True(Simulation._target_speed < before);
    }

    [Fact]
    public void ATackDuringTheSailsSwingEndsWithTheSailsOnTheNewSide()
    {
        Continued(() => { PlayerPrefs.SetString("Player Boat", "SAILBOAT-1"); PlayerPrefs.SetInt("Boat Type", 1); }, "wait 3\n");
        // Found by path under the main sail, and read only after the turns.
        Transform back = Simulation._boat.transform.Find("MainSail/BackSail");
        // The wind on the starboard side, then to port, then back while the sails still swing over.
        Simulation._boat.transform.rotation = Quaternion.Euler(0, Weather._wind_angle - 270, 0);
        Host.Run(3f);
        Simulation._boat.transform.rotation = Quaternion.Euler(0, Weather._wind_angle - 90, 0);
        Host.Run(0.7f);
        Simulation._boat.transform.rotation = Quaternion.Euler(0, Weather._wind_angle - 270, 0);
        Host.Run(5f);
        // A negative z scale means the sails have been flipped to the new side. The thresholds
        // need the swing to end there, not stop partway.
        Assert.True(back.localScale.z < -1.8f);
        Assert.True(Simulation._boat.transform.Find("FrontSail").localScale.z < -0.0138f);
    }

    [Fact]
    public void ANewCareerAfterLeavingAPortUnsavedKeepsItsForecast()
    {
        // In port the way back to the menu saves nothing, so the next start finds no saved forecast.
        string log = Play(NewCareer + "click bidSkipButton\nwait 1\n" + PortTests.Port + PortTests.Dock + Save.Substring(Save.IndexOf("key")) + "send MenuGUI StartNewCareer\nwait 12\n");
        // Splitting on a message gives one more piece than it occurs, so two pieces less one
        // counts two new games in one run.
        Assert.Equal(2, log.Split("SIMULATION. New game").Length - 1);
        Assert.DoesNotContain("Exception", log);
        // One forecast entry for each hour of the day.
        Assert.Equal(24, TimeOfDay._weatherForecastAngle.Count);
    }

    [Fact]
    public void TheClockRunsPastMidnightAndAStormBringsRainAndWind()
    {
        // The clock starts at hour 23 and every hour's wind speed is 35, so the continued run
        // begins in the storm weather this test names.
        Continued(() => { PlayerPrefs.SetInt("Hour", 23); PlayerPrefsX.SetIntArray("Weather speed", Enumerable.Repeat(35, 24).ToArray()); }, "");
        Assert.Equal(24, TimeOfDay._weatherForecastAngle.Count);
        Assert.Equal(2, TimeOfDay._weather);
        Assert.Equal(35, Weather._wind_speed);
        Assert.True(Simulation._camera.transform.Find("Rain").gameObject.activeSelf && GameObject.Find("Wind-Blowing").audio.isPlaying);
        Assert.True(Simulation._windZoneStorm.activeSelf && !Simulation._windZoneCalm.activeSelf);
        Material night = Simulation.TimeOfDay_inst.Night_Material;
        // renderer.material returns a copy whose name starts with the shared material's name, so
        // this is a prefix check.
        Assert.StartsWith(night.name, GameObject.Find("Port0/PortGlasses/Window0").renderer.material.name);
        // Simulates the boat entering the port's docking sensor; a second later the port lights
        // must exist under it.
        GameObject.Find("Port0/DockingSensor").SendMessage("OnTriggerEnter", Simulation._boat.collider);
        Host.Run(1f);
        Assert.True(GameObject.Find("Port0/DockingSensor/PortLights") != null);
        // A long run carries the clock past midnight, so the day count becomes 2 and the hour 0,
        // and the clock label is drawn as "00:".
        Host.Run(90f);
        Assert.Equal(2, Simulation._dayNum);
        Assert.Equal(0, TimeOfDay._TimeOfDay_Hour);
        Assert.True(Drawn("[label] 00:"));
    }

    [Fact]
    public void SailingIntoTheReefDamagesTheBoat()
    {
        // Full throttle for 20 seconds from the start point reaches the reef; the log names the
        // collision.
        string log = Play(NewCareer + "click bidSkipButton\naxis Vertical 1 20\nwait 20\n");
        Assert.Contains("@@ Collided: Reef", log);
        // A reef hit at that speed adds 30 to the baseline.
        Assert.Equal(-547 + 30, Simulation._player_damage);
    }

    [Fact]
    public void ASunkBoatIsTowedToTheNearestYardAtACost()
    {
        // Alpha9 sinks the boat: 1800 is charged, so 4000 less 1800 leaves 2200.
        Play(NewCareer + "click bidSkipButton\nwait 1\nkey Alpha9\nwait 3\n");
        Assert.Equal("2200", Simulation._player_money);
        Assert.True(Drawn(string.Format(StartGame.str_sinking, "1800" + StartGame.moneySymbol)));
        Vector2 sunk = Flat(Simulation._boat.transform.position);
        // The nearest of the six shipyard spawn points to where the boat sank, measured on the
        // water plane.
        Vector2 yard = Enumerable.Range(0, 6).Select(i => Flat(GameObject.Find("Shipyard" + i + "/YardSpawn").transform.position))
            .OrderBy(y => Vector2.Distance(y, sunk)).First();
        // A fresh writer catches only what the tow writes, so the save message below must come
        // from the tow itself.
        var log = new StringWriter();
        Host.Log = log;
        Host.Run(14f);
        Assert.Equal(yard, Flat(Simulation._boat.transform.position), new Near(2f));
        // After the tow the boat is whole again: damage is back at the baseline.
        Assert.Equal(-547, Simulation._player_damage);
        // The sinking costs between 30 and 49 reputation from the starting 40.
        Assert.InRange(Simulation._player_reputation, 40 - 49, 40 - 30);
        Assert.Contains("@@ Saving game...", log.ToString());
        // The stranding watch runs again after the tow: a second wreck sinks too.
        Host.HoldKey(KeyCode.Alpha9, 0.1f);
        Host.Run(3f);
        Assert.True(int.Parse(Simulation._player_money) < 2200);
    }

    [Fact]
    public void OutOfBoundsIsShownAndResetTakesAStrandedBoatBack()
    {
        Quaternion west = Quaternion.Euler(0, 270, 0);
        Continued(() =>
        {
            PlayerPrefs.SetFloat("Player Position X", -2380);
            // Writes the west rotation into the four stored components; "XYZW".IndexOf maps X, Y,
            // Z, W to the quaternion's indexes 0 to 3.
            foreach (var c in new[] { "X", "Y", "Z", "W" }) PlayerPrefs.SetFloat("Player Rotation " + c, west["XYZW".IndexOf(c)]);
        }, "axis Vertical 1 8\nwait 8\n");
        // Starting at x = -2380 and heading west at full throttle for 8 seconds carries the boat
        // past -2400.
        Assert.True(Simulation._boat.transform.position.x < -2400);
        Assert.True(Drawn(StartGame.str_outOfBounds));
        // Stranded: lifted out of the water and stopped; Reset slides it back to where it last floated.
        Host.HoldButton("Neutral Speed", 0.1f);
        Host.Run(10f);
        // The last position where the boat floated, read before the boat is moved.
        Vector3 floated = Simulation._waterPosTrack2;
        // Kinematic, so the physics can't settle the boat back into the water before Reset is
        // pressed.
        Simulation._boat.rigidbody.isKinematic = true;
        // Lifted 3 units and moved 30 along z to stand in for a stranded boat.
        Simulation._boat.transform.position = floated + new Vector3(0, 3, 30);
        Host.Run(1f);
        Host.HoldButton("Reset", 0.1f);
        Host.Run(2f);
        // Reset must bring the boat back to where it last floated, within half a unit on the water
        // plane.
        Assert.Equal(Flat(floated), Flat(Simulation._boat.transform.position), new Near(0.5f));
    }

    [Fact]
    public void TheCheckpointSavesAWholeBoatWhileSailing()
    {
        // Also when the top HUD, whose loop it is, was switched off and on again.
        Action hud = () => Simulation.HUDTop_inst.enabled = !Simulation.HUDTop_inst.enabled;
        // Steps mixes script text with actions run when the player reaches them. The HUD is
        // switched off and on again in between, and the long wait must give exactly one checkpoint
        // save.
        string log = PlayerRun.Run(new PlayerRun.Steps(NewCareer + "click bidSkipButton\nwait 1", hud, "wait 1", hud, "wait 302"), NewPrefs());
        Assert.Single(log.Split('\n'), l => l.Contains("@@ Saving game..."));
        Assert.Equal("TOURISTBOAT", PlayerPrefs.GetString("Player Boat"));
        // A sunk boat (damage 0 or more) is not saved.
        PlayerPrefs.DeleteAll();
        Simulation._player_damage = 0;
        // Forces the checkpoint coroutine on the top HUD instead of waiting for its loop.
        Simulation.HUDTop_inst.StartCoroutine(Simulation.HUDTop_inst.checkpointCheck_Force());
        Host.Run(1f);
        Assert.False(PlayerPrefs.HasKey("Player Boat"));
    }

    [Fact]
    public void TheHudsReadoutsRunAgainWhenItIsSwitchedBackOn()
    {
        Play(NewCareer + "click bidAcceptButton\nwait 3\n");
        // The indicators are disabled for a second and then enabled again; the checks below need
        // their readouts to run again.
        MonoBehaviour indicators = (MonoBehaviour)UnityEngine.Object.FindObjectOfType(typeof(HUD_indicators));
        indicators.enabled = false;
        Host.Run(1f);
        indicators.enabled = true;
        Host.SetAxis("Vertical", 1, 6f);
        Host.Run(6f);
        Vector2 at = Flat(Simulation._boat.transform.position);
        // The boat must have left the port-25 start point, so the distance has had to change.
        Assert.True(Vector2.Distance(at, new Vector2(-696.18f, 1230f)) > 10);
        // The shown distance must track the real flat distance to port 25 within 3 units. A stale
        // readout would still hold the distance from the start point.
        Assert.InRange(Simulation._distanceToDestination - Vector2.Distance(Simulation._portsPosition[25], at), -3f, 3f);
    }

    [Fact]
    public void TheWorldAroundComesAndGoesWithTheBoat()
    {
        // enter and exit fire the named triggers: the zone loads and unloads its terrain, the NPC
        // lane spawns a boat, and the bridge opens.
        string log = Play(NewCareer + "click bidSkipButton\nenter Zone_4\nwait 2\nexit Zone_4\nwait 1\nenter NPCPath0\nwait 3\nenter Bridge\nwait 10\n");
        Assert.Contains("ON: Terrain_4", log);
        Assert.Contains("OFF: Terrain_4", log);
        Assert.Null(GameObject.Find("Terrain_4"));
        Assert.StartsWith("NPC", GameObject.Find("NPCPath0").GetComponentInChildren<BoyancyNPC>().name);
        // Euler angles are reported between 0 and 360, so a tilt of -80.1 degrees reads as 279.9.
        // It is compared with no decimal places.
        Assert.Equal(360 - 80.1f, GameObject.Find("BridgeLeft").transform.eulerAngles.x, 0);
        Assert.True(Seagulls.countSpawns >= 1);
        // A fixed seed makes the random fish spawn within the 100 seconds of running.
        UnityEngine.Random.seed = 5;
        Host.Run(100f);
        Assert.True(RandomFish.fishCount >= 1);
    }

    [Fact]
    public void EveryNpcBoatGetsOneOfTheNineSkippers()
    {
        Play(NewCareer + "click bidSkipButton\n");
        GameObject lane = GameObject.Find("NPCPath0");
        for (int i = 0; i < 40; i++)
        {
            // Every round enters the lane, reads the spawned boat's label texture, then leaves.
            // The short run lets the exit take effect before the next entry.
            lane.SendMessage("OnTriggerEnter", Simulation._boat.collider);
            string skipper = lane.GetComponentInChildren<BoyancyNPC>().transform.Find("Label").renderer.material.GetTexture("_MainTex").name;
            // Only the texture names A0 to A8 are accepted.
            Assert.Matches("^A[0-8]$", skipper);
            lane.SendMessage("OnTriggerExit", Simulation._boat.collider);
            Host.Run(0.1f);
        }
    }

    [Fact]
    public void CollisionDamageFollowsTheImpactSpeedAndSparesThePort()
    {
        Play(NewCareer + "click bidSkipButton\n");
        Collider reef = GameObject.Find("Reef").collider;
        int[] damage = new[] { 5f, 3f, 1f }.Select(sqr =>
        {
            // Each hit starts from the baseline, so the value returned is the damage from that hit
            // alone.
            Simulation._player_damage = -547;
            // The collision's relative velocity is the square root of each value, so its squared
            // magnitude is 5, 3 or 1. These give damage of 20, 12 and 0.
            Simulation._boat.SendMessage("OnCollisionEnter", new Collision(reef, new Vector3(Mathf.Sqrt(sqr), 0, 0)));
            return Simulation._player_damage + 547;
        }).ToArray();
        Assert.Equal(new[] { 20, 12, 0 }, damage);   // a harder hit (30) is SailingIntoTheReefDamagesTheBoat's
        // In port mode, a hit whose squared magnitude is 9 must leave the damage at the baseline.
        Simulation._mode_port = true;
        Simulation._boat.SendMessage("OnCollisionEnter", new Collision(reef, new Vector3(3, 0, 0)));
        Assert.Equal(-547, Simulation._player_damage);
    }

    [Fact]
    public void SinkingWithoutTheMoneyLeavesTheBoatWhereItIs()
    {
        Play(NewCareer + "click bidSkipButton\nwait 1\n");
        // With 500 in hand and a cost of 1800, the money goes to -1300 and no tow happens.
        Simulation._player_money = "500";
        Vector3 at = Simulation._boat.transform.position;
        Host.HoldKey(KeyCode.Alpha9, 0.1f);
        Host.Run(14f);
        Assert.Equal("-1300", Simulation._player_money);
        // The boat stays within 3 units of where it sank.
        Assert.Equal(Flat(at), Flat(Simulation._boat.transform.position), new Near(3f));
    }

    [Fact]
    public void AfterADiveTheSurfaceViewComesBack()
    {
        // Key 1 and Accept take a job; the treasure spot then offers a dive. b_Dive goes under and
        // b_Dive_On comes back up.
        Play(NewCareer + "click bidSkipButton\nwait 2\nkey 1\nwait 1\nclick bidAcceptButton\nwait 3\nenter TreasureSpot(Clone)\nwait 1\nclick b_Dive\nwait 3\nclick b_Dive_On\nwait 3\n");
        Assert.NotNull(GameObject.Find("Skydome"));
        // Both ocean render passes must be on again after surfacing.
        Assert.True(Ocean.renderReflection && Ocean.renderRefraction);
    }

    [Fact]
    public void AfterADiveInAStormItsRainWindAndLightningComeBack()
    {
        bool dived = false;
        Continued(() => PlayerPrefsX.SetIntArray("Weather speed", Enumerable.Repeat(35, 24).ToArray()), "key 1\nwait 1\nclick bidAcceptButton\nwait 3\nenter TreasureSpot(Clone)\nwait 1\nclick b_Dive\nwait 3\n");
        // Read before surfacing, so the check below proves the dive really began.
        dived = Simulation._mode_dive;
        Host.Click("b_Dive_On");
        Host.Run(3f);
        GameObject rain = Simulation._camera.transform.Find("Rain").gameObject, wind = GameObject.Find("Wind-Blowing");
        Assert.True(dived && !Simulation._mode_dive && TimeOfDay._weather == 2);
        Assert.True(rain.activeSelf && rain.audio.volume > 0 && wind.audio.isPlaying && wind.audio.volume > 0);
        bool thunder = false;
        // Polls for up to 20 seconds in half-second steps. Unity's PlayClipAtPoint creates an
        // object named "One shot audio", so finding it means a thunder clip has played.
        for (int i = 0; i < 40 && !thunder; i++) { Host.Run(0.5f); thunder = GameObject.Find("One shot audio") != null; }
        Assert.True(thunder);
    }

    [Fact]
    public void EachNightTheZonesLightmapsLoadAndEachDayTheyGo()
    {
        // By day a neighbouring zone loads (the boat stays nearest the same zone).
        int[] counts = new int[4];
        // Each action first records the lightmap count, then sets the hour. The counts are
        // therefore read 5 seconds after the previous hour change: 0 before any night, 2 after
        // night, 0 after day, and 2 after night again.
        Action at(int hour, int n) => () => { counts[n] = LightmapSettings.lightmaps.Length; TimeOfDay._TimeOfDay_Hour = hour; };
        PlayerRun.Run(new PlayerRun.Steps(NewCareer, "wait 5", at(20, 0), "wait 5", at(10, 1), "wait 5\nenter Zone_5\nwait 5", at(20, 2), "wait 5", at(20, 3)));
        Assert.Equal(new[] { 0, 2, 0, 2 }, counts);
    }

    /// <summary>
    /// Xunit uses this comparer in Assert.Equal to treat two flat positions as equal when they are
    /// within the given distance.
    /// </summary>
    class Near : System.Collections.Generic.IEqualityComparer<Vector2>
    {
        readonly float d;
        public Near(float d) { this.d = d; }
        public bool Equals(Vector2 a, Vector2 b) { return Vector2.Distance(a, b) <= d; }
        /// <summary>
        /// A constant hash leaves every comparison to Equals.
        /// </summary>
        public int GetHashCode(Vector2 v) { return 0; }
    }
}
