/*
 * Checks Functions' save, money, reputation, damage, message and load rules in a scene cut down to
 * a Functions component, an inactive Simulation whose arrays are filled by hand, and a money-count
 * sound. xUnit builds a new FunctionsTests for each test, so the constructor runs before every
 * test: it resets Host, points prefs at a fresh temporary file and restores the new-game values.
 * Each test then changes only the static Simulation fields it needs. Coroutines are started on f
 * and moved forward with Host.Step or Host.Run, and their results are read back from those same
 * static fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Issue 3: Functions' save and continue, money, reputation, damage and price rules.</summary>
public class FunctionsTests
{
    /// <summary>
    /// Recreated for each test by the constructor, together with the inactive Simulation it works
    /// beside.
    /// </summary>
    Functions f;
    Simulation sim;

    /// A game scene reduced to Functions, its money sound and an asleep Simulation holding new-game arrays.
    public FunctionsTests()
    {
        Host.Reset();
        Host.PrefsPath = Path.Combine(Path.GetTempPath(), "functions-" + Guid.NewGuid() + ".prefs");
        f = new GameObject("Functions").AddComponent<Functions>();
        Simulation.Functions_inst = f;
        GameObject simGo = new GameObject("Simulation");
        // Simulation is added to an inactive object, so its Awake does not run. Its arrays come
        // only from the Init calls below.
        simGo.active = false;
        sim = simGo.AddComponent<Simulation>();
        // The port count is set before InitConstantArrays and InitArraysFirstTime build the
        // arrays.
        Simulation._totalPorts = 52;
        sim.InitConstantArrays();
        Simulation._player_reputation = 40;
        sim.InitArraysFirstTime();
        // 1000 is the starting money that DockingEarningsAddBidRentAndLicencesLessItemsAndMooring
        // adds to and subtracts from.
        Simulation._player_money = "1000";
        Simulation._player_damage = -547;
        Simulation._tutorial_mode = false;
        Simulation._player_tutorial_level = "";
        Simulation._boat = null;
        // No message object exists unless a test puts one in, as
        // HelpShowsOncePerKeyAndTutorialTextsOnlyInTheTutorial does.
        Simulation.Messages_inst = null;
        Simulation._moneycount_snd = new GameObject("Sound-MoneyCount", typeof(AudioSource));
    }

    /// <summary>
    /// Records each message instead of showing it, so the test can compare the exact texts and
    /// their order.
    /// </summary>
    class ShownMessages : Messages
    {
        public List<string> Shown = new List<string>();
        public override void AddMessage(string t) { Shown.Add(t); }
    }

    [Fact]
    public void SavePrefsWritesWhatGetPrefsAndTheLoadedArraysBringBack()
    {
        // Each field gets a value that differs from its new-game value, so a key that was not
        // saved or restored shows up as a mismatch.
        Simulation._player_money = "5321"; Simulation._player_reputation = 123; Simulation._player_damage = -300;
        Simulation._player_boat = "SAILBOAT-1"; Simulation._divingGear = 250; Simulation._dayNum = 5;
        Simulation._current_port = 7; Simulation._destination_port = 12; Simulation._player_tutorial_level = "15a";
        TimeOfDay._weatherForecastAngle = new List<int> { 90, 100 }; TimeOfDay._weatherForecastSpeed = new List<int> { 5, 6 };
        Simulation._touristPrefab = Simulation._currentMessage = "";
        // The arguments are property id, buy price, port id, sale price and file id, in the same
        // order the assert below reads them back.
        f.addToProperties(3, 2900, 7, 145, 12);
        Simulation._ownedSalePrices[0] = 145;
        // Chinese names check that non-ASCII text comes back unchanged through the prefs file.
        Simulation._boatOwnedNames.Add("帆船 海鸥"); Simulation._boatOwnedBuyPrices.Add(5000);
        Simulation._boatOwnedCosts.Add(1); Simulation._boatOwnedTypes.Add("帆船");
        Simulation._boat = new GameObject("Boat");
        Simulation._boat.transform.position = new Vector3(10, 0.17f, -20);
        Simulation._boat.transform.rotation = Quaternion.Euler(0, 45, 0);
        // The arrays are copied before saving, so the later compares are against the values before
        // the save and not against the same objects.
        int[] rivals = (int[])Simulation._captainsRep.Clone(), ports = (int[])Simulation._portsReputation.Clone();
        List<Vector3> holdings = new List<Vector3>(Simulation._portsCaptainsProperties);

        f.SavePrefs();
        Host.PrefsPath = Host.PrefsPath; // read back from the file
        // These are cleared, so the asserted values can only come from GetPrefs and
        // InitArraysFromLoaded reading the file back.
        Simulation._player_money = null; Simulation._ownedPropertyIds = null; Simulation._captainsRep = null;
        Simulation._boatOwnedNames = null; Simulation._portsCaptainsProperties = null; Simulation._player_position = Vector3.zero;
        Assert.Equal("SAILBOAT-1", PlayerPrefs.GetString("Player Boat")); // MenuGUI's Continue test
        Assert.Equal("15a", PlayerPrefs.GetString("Player Level"));       // read by Simulation.Awake
        f.GetPrefs();
        sim.InitArraysFromLoaded();

        Assert.Equal(("5321", 123, -300, "SAILBOAT-1", 250, 5, 7, 12), (Simulation._player_money, Simulation._player_reputation,
            Simulation._player_damage, Simulation._player_boat, Simulation._divingGear, Simulation._dayNum,
            Simulation._current_port, Simulation._destination_port));
        Assert.Equal(new Vector3(10, 0.17f, -20), Simulation._player_position);
        Assert.Equal(45f, Simulation._player_rotation.eulerAngles.y, 2);
        Assert.Equal(new[] { 3, 2900, 7, 145, 12 }, new[] { Simulation._ownedPropertyIds[0], Simulation._ownedBuyPrices[0], Simulation._ownedPortIds[0],
            Simulation._ownedSalePrices[0], Simulation._ownedFileIds[0] });
        Assert.Equal(("1", 1), (Simulation._ownedProperties, Simulation._propertiesSimilarOwned[3]));
        Assert.Equal(("帆船 海鸥", 5000, 1, "帆船"), (Simulation._boatOwnedNames[0], Simulation._boatOwnedBuyPrices[0],
            Simulation._boatOwnedCosts[0], Simulation._boatOwnedTypes[0]));
        Assert.Equal(rivals, Simulation._captainsRep);
        Assert.Equal(ports, Simulation._portsReputation);
        Assert.Equal(holdings, Simulation._portsCaptainsProperties);
        Assert.Equal(new[] { 90, 100 }, PlayerPrefsX.GetIntArray("Weather angle"));
        Assert.Empty(TimeOfDay._weatherForecastAngle); // TimeOfDay.Start puts the saved hours in it
    }

    [Fact]
    public void DockingEarningsAddBidRentAndLicencesLessItemsAndMooring()
    {
        ParkingZone zone = new GameObject("ParkingZone").AddComponent<ParkingZone>();
        Simulation._portsReputation[7] = 4;
        f.addToProperties(7, 200, 7, 0, 0);                 // a sun bed: rent 50 + 10 town + 5 similar
        Simulation._boatOwnedCosts.Add(2); Simulation._boatOwnedTypes.Add("快艇"); // licence 2% of 10000
        Simulation._bid_earnings = 300;
        Simulation._missionItems = 2; Simulation._missionTaskCost = 15;
        Simulation._current_port = 7;                        // fee 20 + 5 * 4

        zone.earningsBreakdown();

        // 1000 start + 300 bid + 65 rent + 200 licence − 30 for 2 items at 15 − 40 mooring = 1495.
        Assert.Equal((1000 + 300 + 65 + 200 - 30 - 40).ToString(), Simulation._player_money);
        Assert.Equal("10" + StartGame.moneySymbol, Simulation._increaseByTownStr);
        Assert.Equal("5" + StartGame.moneySymbol, Simulation._increaseBySimilarStr);
    }

    [Fact]
    public void DockingQualityRaisesOrLowersReputation()
    {
        ParkingZone zone = new GameObject("ParkingZone").AddComponent<ParkingZone>();
        Simulation._player_reputation = 200;
        // Both counters are static and would carry over from other tests.
        ParkingZone._secondsElapsed = 0; MoveBoat.collisionCount = 0;
        zone.getDockingStatistics();                         // quick and clean: +2..6
        Assert.InRange(Simulation._player_reputation, 202, 206);
        Assert.True(HUD_top._repOn);
        Host.Run(1.1f);
        // The reputation indicator switches off by itself within 1.1 s.
        Assert.False(HUD_top._repOn);

        Simulation._player_reputation = 200;
        ParkingZone._secondsElapsed = (int)Time.time; MoveBoat.collisionCount = 3;
        zone.getDockingStatistics();                         // three knocks: -2..6
        Assert.InRange(Simulation._player_reputation, 194, 198);
    }

    [Fact]
    public void DamageAddsUpToSunkAndNoFurther()
    {
        // Damage counts up: −547 + 30 = −517.
        Assert.Equal(-517, f.playerDamage(30));
        Simulation._player_damage = -10;
        // −10 + 30 would be 20, but it stops at 0.
        Assert.Equal(0, f.playerDamage(30));
    }

    [Fact]
    public void ReputationStaysWithinTheBarAndShowsAsAPercentOfItself()
    {
        Simulation._player_reputation = 540;
        f.StartCoroutine(f.playerReputation(20));
        // 540 + 20 = 560, which is held at the top of the bar, 547.
        Assert.Equal(547, Simulation._player_reputation);
        Simulation._player_reputation = 5;
        f.StartCoroutine(f.playerReputation(-20));
        Assert.Equal(1, Simulation._player_reputation);      // callers divide by it

        Simulation._player_reputation = 60;
        // 15 of 60 is 25 percent, with the sign dropped.
        Assert.Equal(25, f.playerReputationPercent(-15));
    }

    [Fact]
    public void CountersKeepOkOverTotal()
    {
        Simulation._player_missions_completed = "0/0";
        // "0/0" becomes "1/1" after a success and "1/2" after a failure, so the total counts both
        // outcomes and the first number counts only successes.
        f.updateCompletedMissions(true);
        f.updateCompletedMissions(false);
        Assert.Equal("1/2", Simulation._player_missions_completed);
    }

    [Fact]
    public void HelpShowsOncePerKeyAndTutorialTextsOnlyInTheTutorial()
    {
        GameObject go = new GameObject("Messages");
        // The object is inactive, so Messages' own Awake and Update never run, and only the
        // overridden AddMessage is used.
        go.active = false;
        ShownMessages shown = go.AddComponent<ShownMessages>();
        Simulation.Messages_inst = shown;

        f.Message_Help("7", "help");
        // The second call with key "7" adds nothing, because help for a key is shown once.
        f.Message_Help("7", "help");
        Assert.Equal(new[] { "help" }, shown.Shown);
        Assert.Equal("7", Simulation._player_tutorial_level);

        Simulation._tutorial_mode = true;
        // In tutorial mode the tutorial text is shown in place of the help text.
        f.Message_Help_Or_Tutorial("8", "help 8", "tutorial 8");
        f.StartCoroutine(f.Message_Tutorial("later", 1f));
        Simulation._tutorial_mode = false;                   // asked while on: still shown
        f.StartCoroutine(f.Message_Tutorial("never", 0.1f));
        // Right away only "help" and "tutorial 8" are shown. "later" waits for its 1 s delay, and
        // "never" was asked after tutorial mode was turned off.
        Assert.Equal(2, shown.Shown.Count);
        Host.Run(1.1f);
        Assert.Equal(new[] { "help", "tutorial 8", "later" }, shown.Shown);
    }

    [Fact]
    public void AreaLoadsFillTheirFieldAndAlwaysLowerTheCount()
    {
        GameObject missions = new GameObject("MissionAreas");
        Host.RegisterBundle("MISSIONAREAS", () => Host.MakeBundle(missions));
        Simulation._zonesLoading = 0;
        f.StartCoroutine(f.loadArea("MISSIONAREAS"));
        f.StartCoroutine(f.loadArea("PIRATEAREAS"));         // no such bundle
        // The counter rises as soon as each load starts, even for a bundle that is not registered.
        Assert.Equal(2, Simulation._zonesLoading);
        // Two frames let both loads finish. The missing one must still lower the counter.
        Host.Step(); Host.Step();

        Assert.Equal(0, Simulation._zonesLoading);
        Assert.NotNull(Simulation._missionAreas);
    }

    [Fact]
    public void ControlsFollowTheModeAndMissionsEndWithNone()
    {
        Simulation._throttle = new GameObject("Throttle"); Simulation._winch = new GameObject("Winch");
        Simulation._boat_type = 1; Simulation._mode_port = false; Simulation._mode_docking = false; Simulation._mode_sailing = true;
        // A sailing boat of type 1 shows the winch and hides the throttle. Docking shows the
        // throttle, and port mode hides both.
        f.setControls();
        Assert.Equal((false, true), (Simulation._throttle.active, Simulation._winch.active));
        Simulation._mode_docking = true;
        f.setControls();
        Assert.Equal((true, false), (Simulation._throttle.active, Simulation._winch.active));
        Simulation._mode_port = true;
        f.setControls();
        Assert.Equal((false, false), (Simulation._throttle.active, Simulation._winch.active));

        Simulation._mission0 = new GameObject("Mission0"); Simulation._mission1 = new GameObject("Mission1");
        Simulation._mission1.active = false;
        Simulation._missionId = 1;
        // With _missionId 1, only Mission1 is switched on.
        f.enableMissionObject();
        Assert.True(Simulation._mission1.active);
        f.disableMissionObject();
        // Ending the mission switches off both mission objects and resets the id to −1.
        Assert.Equal((false, false, -1), (Simulation._mission0.active, Simulation._mission1.active, Simulation._missionId));
    }
}
