/*
 * Plays the four mission kinds (photos, cruise rope, rescue and storm) plus pirates, each on a
 * fresh engine. Every Play takes a list of steps in order: script text for the player, and actions
 * run when the player reaches them to set statics or move objects. Aboard stands in for a booking
 * by setting the port, passenger, earnings and timer. It can also fix the mission MissionArea1
 * will start, so that entering the area runs a known mission. The checks read the completed count,
 * money, items left and mode flags. Log echoes the non-GUI lines to the test output.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class MissionTests
{
    readonly ITestOutputHelper o;
    /// <summary>
    /// Xunit supplies the output helper for each test.
    /// </summary>
    public MissionTests(ITestOutputHelper o) { this.o = o; }

    /// <summary>
    /// Unlike the scene tests' version, this one also skips the tutorial and waits 2 seconds, so
    /// every run starts at sea.
    /// </summary>
    const string NewCareer = "mouse maleHero\ntype Skipper\nkey Return\nwait 5\nsend MenuGUI StartNewCareer\nwait 9\nclick bidSkipButton\nwait 2\n";

    /// <summary>Plays the steps (player commands, or actions run when the player reaches them) on a fresh engine.</summary>
    static string Play(params object[] steps) { return PlayerRun.Run(new PlayerRun.Steps(steps)); }

    /// <summary>A passenger aboard for port 25, as the booking leaves it: destination, trip time, earnings; the mission id drawn.</summary>
    static Action Aboard(int mission) => () =>
    {
        Simulation._current_port = 25;
        Simulation.BIDPassenger_inst.getPassengerInfo(5, 300);
        Simulation._bid_earnings = 600;
        Simulation._player_time_remaining = 900;
        Simulation.Countdown_inst.startTimer();
        // A negative mission leaves the mission id as drawn; otherwise it is fixed before the area
        // is entered.
        if (mission >= 0) GameObject.Find("MissionArea1").GetComponent<MissionController>().mission_id = mission;
    };

    /// <summary>
    /// Drops GUI lines, separators, indented lines and sea lines before writing. It returns the
    /// text unchanged so calls can wrap Play.
    /// </summary>
    string Log(string s) { o.WriteLine(string.Join("\n", s.Split('\n').Where(l => !l.StartsWith("[") && !l.StartsWith("---") && !l.StartsWith("  ") && !l.StartsWith("sea:")))); return s; }

    static GameObject[] Items() => GameObject.FindGameObjectsWithTag("MissionItem");
    /// <summary>Puts the first mission item 30 units ahead in the viewfinder.</summary>
    static readonly Action Frame = () =>
    {
        Transform cam = Simulation._camera.transform;
        // Moves at most one item; with none placed, nothing happens.
        foreach (GameObject item in Items().Take(1)) item.transform.position = cam.position + cam.forward * 30;
    };

    [Fact]
    public void PhotoMission_AllItemsShotIsAWinAndNothingIsChargedAtDelivery()
    {
        // After the area starts the mission, the radar is clicked and mouse 1 is pressed; the five
        // rounds below then frame an item and shoot it with mouse 0.
        var steps = new List<object> { NewCareer, Aboard(0), "enter MissionArea1\nwait 12\nclick b_Radar\nwait 1\nmouse 1\nwait 1" };
        for (int i = 0; i < 5; i++) steps.AddRange(new object[] { Frame, "mouse 0\nwait 5" });
        string outp = Log(Play(steps.ToArray()));
        Assert.Contains("[texture] radarBG", outp);
        Assert.Equal("1/1", Simulation._player_missions_completed);
        Assert.Equal(0, Simulation._missionItems);
        Assert.False(Simulation._mission0.active);
        Assert.Contains("[label] throttle", Host.GuiLines);
        // Money above the starting 4000 shows that the win paid and that no charge for items
        // outweighed it.
        Assert.True(int.Parse(Simulation._player_money) > 4000);
    }

    [Fact]
    public void PhotoMission_TimeOutChargesTheItemsLeft()
    {
        int placed = 0;
        // One item is shot; then the clock is set to 0 while some remain, so the timeout counts
        // what is left.
        Log(Play(NewCareer, Aboard(0), "enter MissionArea1\nwait 12\nmouse 1\nwait 1", Frame, "mouse 0\nwait 5",
            (Action)(() => { placed = Items().Length; Simulation._player_time_remaining = 0; }), "wait 1"));
        Assert.True(placed > 0);
        // The items still tagged just before the timeout must equal the count the mission keeps.
        Assert.Equal(placed, Simulation._missionItems);
        Assert.Equal("0/1", Simulation._player_missions_completed);
    }

    [Fact]
    public void PhotoMission_NearTheLoadedZonesEdgeCountsTheItemsItPlaced()
    {
        // Facing the edge of the one zone loaded: casts past it hit nothing.
        Action edge = () => { UnityEngine.Random.seed = 4; Simulation._boat.transform.position = new Vector3(-300, 0, 1552); };
        // A fixed seed and a position near the edge of the loaded zone make some item placements
        // land nowhere. The count must still match the items that exist.
        string outp = Log(Play(NewCareer, Aboard(0), edge, "wait 3\nenter MissionArea1\nwait 20"));
        Assert.DoesNotContain("Exception", outp);
        Assert.Equal(Items().Length, Simulation._missionItems);
    }

    [Fact]
    public void TreasureOfferDeclined_TheSeaHudComesBack()
    {
        // One earlier treasure offer makes the next one come during the 61-second wait; declining
        // it must leave menu mode and bring back the throttle label.
        Log(Play(NewCareer, (Action)(() => Simulation._treasureTimes = 1), "wait 61\nclick bidSkipButton\nwait 3"));
        Assert.False(Simulation._mode_menu);
        Assert.Contains("[label] throttle", Host.GuiLines);
    }

    [Fact]
    public void MissionArea_StartsOnlyWithAPassengerAboardAWholeBoat()
    {
        // With no passenger aboard, the area starts nothing.
        Play(NewCareer, "enter MissionArea1\nwait 9");
        Assert.False(Simulation._inMission);
        // Damage 0 reads as sunk, so a passenger alone is not enough.
        Play(NewCareer, Aboard(-1), (Action)(() => Simulation._player_damage = 0), "enter MissionArea1\nwait 9");
        Assert.False(Simulation._inMission);
        Play(NewCareer, Aboard(-1), "enter MissionArea1\nwait 9");
        Assert.True(Simulation._inMission);
        // The drawn mission id must be one of the four kinds.
        Assert.InRange(Simulation._missionId, 0, 3);
    }

    /// <summary>Turns the boat toward the dock the mission lit up, 40 units off it.</summary>
    static readonly Action FaceDock = () =>
    {
        Transform dock = GameObject.FindWithTag("cruiseDock").transform;
        Simulation._boat.transform.position = new Vector3(dock.position.x - 40, 0, dock.position.z);
        // A yaw of 90 points the boat along +x, straight at the dock 40 units ahead.
        Simulation._boat.transform.rotation = Quaternion.Euler(0, 90, 0);
    };

    [Fact]
    public void CruiseRope_ADockHitMoorsAndFiveMissesFail()
    {
        // One throw toward the lit dock moors the boat; the money rises by 100 from 4000.
        Log(Play(NewCareer, Aboard(1), "enter MissionArea1\nwait 12", FaceDock, "mouse 1\nwait 1\nmouse 0\nwait 16"));
        Assert.Equal("1/1", Simulation._player_missions_completed);
        Assert.Equal("4100", Simulation._player_money);
        Assert.Equal(0, Simulation._missionItems);
        Assert.False(Simulation._mission1.active);
        // Five throws without facing the dock fail the mission and cost reputation.
        Log(Play(NewCareer, Aboard(1), "enter MissionArea1\nwait 12\nmouse 1\nwait 1" + string.Concat(Enumerable.Repeat("\nmouse 0\nwait 3", 5))));
        Assert.Equal("0/1", Simulation._player_missions_completed);
        Assert.True(Simulation._player_reputation < 40);
    }

    [Fact]
    public void Rescue_ARingNearASurvivorSavesItAndNoRingsFail()
    {
        int before = 0;
        // The ring has landed: the nearest survivor drifts up to it.
        Action drift = () =>
        {
            GameObject ring = GameObject.FindWithTag("Lifering");
            before = Simulation._missionItems;
            // Moves the first survivor by name onto the landed ring, so a save follows whatever
            // else is placed.
            Items().OrderBy(g => g.name).First(g => g.name.StartsWith("Survivor")).transform.position = ring.transform.position;
        };
        Log(Play(NewCareer, Aboard(2), (Action)(() => Simulation._liferings = 3), "enter MissionArea1\nwait 12\nmouse 1\nwait 1\nmouse 0\nwait 1.5", drift, "wait 5"));
        Assert.Equal(before - 1, Simulation._missionItems);
        // One ring is thrown, so 3 becomes 2.
        Assert.Equal(2, Simulation._liferings);
        // With no rings left, the first throw attempt fails the mission and ends it.
        Log(Play(NewCareer, Aboard(2), (Action)(() => Simulation._liferings = 0), "enter MissionArea1\nwait 12\nmouse 1\nwait 1\nmouse 0\nwait 1"));
        Assert.Equal("0/1", Simulation._player_missions_completed);
        Assert.False(Simulation._mission2.active);
    }

    [Fact]
    public void Storm_LeavingItWinsAndSinkingInItFails()
    {
        // Entering the storm and leaving it 8 seconds later wins, and ends storm mode.
        Log(Play(NewCareer, Aboard(3), "enter MissionArea1\nwait 12\nenter Mission3\nwait 8\nexit Mission3\nwait 2"));
        Assert.Equal("1/1", Simulation._player_missions_completed);
        Assert.False(Simulation._mode_storm);
        // Damage 0 inside the storm counts as sinking and fails the mission.
        Log(Play(NewCareer, Aboard(3), "enter MissionArea1\nwait 12\nenter Mission3\nwait 2", (Action)(() => Simulation._player_damage = 0), "wait 8"));
        Assert.Equal("0/1", Simulation._player_missions_completed);
        Assert.False(Simulation._mission3.active);
    }

    [Fact]
    public void Pirates_DamageUntilSunkOrEscapeByLeavingTheArea()
    {
        // A chase starts on one entry in three: the boat enters until one does.
        Action chase = () =>
        {
            // Re-enters at most 30 times until a chase starts.
            for (int i = 0; i < 30 && !Simulation._mode_pirate; i++)
                GameObject.Find("PirateArea3").SendMessage("OnTriggerEnter", Simulation._boat.collider);
        };
        int worst = -547;
        Action probe = () => worst = Math.Max(worst, Simulation._player_damage);
        var steps = new List<object> { NewCareer, chase };
        // Sixteen 8-second waits, probing after each, keep the highest damage seen over 128
        // seconds. Reaching 0 means the pirates sank the boat.
        for (int i = 0; i < 16; i++) steps.AddRange(new object[] { "wait 8", probe });
        Log(Play(steps.ToArray()));
        Assert.Equal(0, worst);
        Assert.Null(GameObject.Find("PirateArea3(Clone)"));

        worst = -547;
        Log(Play(NewCareer, chase, "wait 70", probe, "exit PirateArea3\nwait 1"));
        // After 70 seconds of chase the boat is damaged but still afloat; leaving the area ends
        // the chase and removes the pirates.
        Assert.InRange(worst, -546, -1);
        Assert.False(Simulation._mode_pirate);
        Assert.Null(GameObject.Find("PirateArea3(Clone)"));
    }
}
