// Issue 6's port jobs through the player (typed input in the game scene): entering and leaving a port, anchoring
// and docking with the port fee, booking a passenger and delivering them, buying a boat, the property auction;
// then the rules under them (the mends, the earnings arithmetic, the timer, not enough money, auction lost).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the game through a scripted player that takes text commands (enter, exit, click, mouse,
/// key, type, wait, send), then checks Simulation's static fields, scene objects and the GUI lines
/// Host records. Each Play gets a fresh prefs directory unless a path is passed, so one run can
/// save a career, the prefs can be edited, and a second run can continue it, as Rich does. Scripts
/// are built in order from fragments: new career, skip the opening bid, enter port 25, dock, then
/// the step under check. After a run, Host.Click and Host.Run keep stepping from the state the
/// script left.
/// </summary>
public class PortTests
{
    /// <summary>
    /// Picks the male hero, types the name Skipper, confirms with Return and sends StartNewCareer
    /// to MenuGUI. The waits give the menu and then the scene time to load.
    /// </summary>
    const string NewCareer = "mouse maleHero\ntype Skipper\nkey Return\nwait 5\nsend MenuGUI StartNewCareer\nwait 9\n";
    /// <summary>
    /// Escape opens the menu and two clicks go back to the main menu. A later run with Continue and
    /// the same prefs path then finds the career.
    /// </summary>
    static readonly string Save = "key Escape\nclick " + StartGame.str_backToMenu + "\nclick " + StartGame.str_backToMenu + "\nwait 3\n";
    /// <summary>
    /// Twelve seconds lets the saved scene load before the next command runs.
    /// </summary>
    const string Continue = "send MenuGUI StartOldGame\nwait 12\n";
    /// <summary>
    /// Port 25 is the port every check here uses; the two seconds let the port finish setting up.
    /// </summary>
    internal const string Port = "enter Port25/PortSensor\nwait 2\n";
    // Into the harbour, anchor button, anchor dropped, a line on a bollard, into the parking zone for its 7 s.
    internal const string Dock = "enter Port25/DockingSensor\nwait 1\nclick b_Anchor\nwait 2\nmouse Port25/anchor/Anchor-Label\nwait 1\n" +
        "mouse Port25/kavos1/Kavos-Label\nwait 1\nenter ParkingZone\nwait 9\n";
    // A click on each tourist's label in turn: the first one on the quay opens the booking, the rest are ignored.
    static readonly string ClickTourist = string.Concat(ScenePort.TouristNames().Select(n => "mouse " + n + "\n")) + "wait 1\n";
    /// <summary>
    /// Waits 280 seconds, then clicks propertyButton thirty times a second apart, so a click lands
    /// whenever the button shows within that span.
    /// </summary>
    static readonly string Offer = "wait 280\n" + string.Concat(Enumerable.Repeat("click propertyButton\nwait 1\n", 30));

    /// <summary>
    /// A new Guid in the path keeps runs from sharing saved prefs unless a caller passes the same
    /// path on purpose.
    /// </summary>
    static string NewPrefs() { return Path.Combine(Path.GetTempPath(), "ports-" + Guid.NewGuid(), "prefs"); }

    /// <summary>A run of the player as a new process starts it (the game's statics as they start).</summary>
    static string Play(string script, string prefs = null) { return PlayerRun.Run(script, prefs ?? NewPrefs()); }

    /// <summary>A saved career with more money and a passenger's trip to port 25 under way, then continued with script.</summary>
    static string Rich(string script)
    {
        // The first run creates the career and saves it here. The edits below change that save
        // before the second run loads it.
        string prefs = NewPrefs();
        Play(NewCareer + "click bidSkipButton\nwait 1\n" + Save, prefs);
        // Money is stored as a string, like Simulation._player_money, which Money parses.
        PlayerPrefs.SetString("Player Money", "30000");
        // Destination 25 with 3000 left puts a trip under way that ends at the port the scripts
        // dock in.
        PlayerPrefs.SetInt("Destination Port", 25);
        PlayerPrefs.SetInt("Player Time Remaining", 3000);
        // Flushes the edits so the continued run reads them.
        PlayerPrefs.Save();
        return Play(Continue + script, prefs);
    }

    /// <summary>
    /// Multiline text is matched as GuiLines records it, with newlines as " / ": "a\nb" is looked
    /// for as "a / b". A substring match, so the text may sit inside a longer line.
    /// </summary>
    static bool Drawn(string text) { return Host.GuiLines.Any(l => l.Contains(text.Trim().Replace("\n", " / "))); }
    /// <summary>
    /// An exact line match, so the style name must match whole.
    /// </summary>
    static bool Button(string style) { return Host.GuiLines.Contains("[button] <" + style + ">"); }
    /// <summary>
    /// int.Parse throws if the money string is not a whole number.
    /// </summary>
    static int Money() { return int.Parse(Simulation._player_money); }
    static GameObject[] Tourists() { return GameObject.FindGameObjectsWithTag("character"); }

    [Fact]
    public void EnteringAPortSetsItUpAndLeavingUndoesIt()
    {
        string log = Play(NewCareer + "click bidSkipButton\nwait 1\n" + Port);
        Assert.Equal(25, Simulation._current_port);
        Assert.True(Simulation._parkingZone.activeInHierarchy);
        Assert.Contains(GameObject.Find("Port25/BoatSpots").transform.Cast<Transform>(), t => t.position == Simulation._parkingZone.transform.position);
        Assert.True(GameObject.Find("Port25/ParkingLabel").activeInHierarchy);
        Assert.Equal(Simulation._ports[25], GameObject.Find("Port25/ParkingLabel/Town").GetComponent<TextMesh>().text);
        // Maps reputation to a title texture: 1 or less gives 0, 10 or more gives 5, otherwise
        // (rep - 2) / 2 + 1; rep 5 gives 3 / 2 + 1 = 2, so title2.
        int rep = Simulation._portsReputation[25], title = rep <= 1 ? 0 : rep >= 10 ? 5 : (rep - 2) / 2 + 1;
        Assert.Equal("title" + title, GameObject.Find("Port25/ParkingLabel/PortReputation").renderer.material.mainTexture.name);
        Assert.InRange(Tourists().Length, 4, 7);
        Assert.Contains("(on the quay: ", log);
        Assert.True(GameObject.Find("Port25/kavos0").activeInHierarchy);
        Assert.True(Drawn(Simulation._ports[25] + StartGame.str_tutorial_AlwaysF));
        // Entering the port draws exactly three bidders.
        Assert.Equal(3, Simulation._bidders.Count);

        // A second run from a fresh start; its final state replaces the first run's, and the exit
        // undoes the entry.
        Play(NewCareer + "click bidSkipButton\nwait 1\n" + Port + "exit Port25/PortSensor\nwait 2\n");
        Assert.Equal(-1, Simulation._current_port);
        Assert.False(Simulation._parkingZone.activeInHierarchy);
        // GameObject.Find returns null for inactive objects as well as destroyed ones, so these
        // checks accept either.
        Assert.Null(GameObject.Find("Port25/ParkingLabel"));
        Assert.Null(GameObject.Find("Port25/kavos0"));
        Assert.Empty(Tourists());
    }

    [Fact]
    public void DockingWithAnchorAndLineChargesThePortFeeThenUndocks()
    {
        int fee = 0;
        // Swapping the parking entry for "wait 0" stops with the anchor down and the line tied,
        // before the boat parks.
        string log = Play(NewCareer + "click bidSkipButton\nwait 1\n" + Port + Dock.Replace("enter ParkingZone", "wait 0"));
        Assert.Equal(2, Simulation._b_anchor);
        Assert.True(Simulation._mode_docking);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("ropeLink").Length);
        // Anchored drag is 60% of 300, which is 180, compared to three decimal places.
        Assert.Equal(300 * 0.6f, Simulation._drag_force, 3);
        Assert.Contains("(labels: Port25/anchor/Anchor-Label, Port25/kavos0/Kavos-Label", log);

        Play(NewCareer + "click bidSkipButton\nwait 1\n" + Port + Dock);
        // Parked, the anchor is up: its rope is gone, the line on the bollard stays.
        Assert.Single(GameObject.FindGameObjectsWithTag("ropeLink"));
        Assert.True(GameObject.Find("Port25/anchor").GetComponent<LineRenderer>() == null);
        // The fee is 20 plus 5 per reputation point: reputation 4 gives 40.
        fee = 20 + 5 * Simulation._portsReputation[25];
        Assert.True(Simulation._mode_port);
        // A new career starts with 4000, so only the fee has been taken.
        Assert.Equal(4000 - fee, Money());
        Assert.True(Drawn(StartGame.c_str12e + fee + StartGame.moneySymbol));
        Assert.True(Button("b_Undock") && Button("b_Cam"));
        Assert.Equal(4, Simulation._cameraIndex);
    }

    [Fact]
    public void AnchoredTheDriftChangesLittleAsTheWindComesRoundPastEachBand()
    {
        Play(NewCareer + "click bidSkipButton\nwait 1\n" + Port + "enter Port25/DockingSensor\nwait 1\n");
        // With every hour's forecast set to the current wind, the wind angle stays fixed while the
        // boat turns.
        for (int hour = 0; hour < 24; hour++) TimeOfDay._weatherForecastAngle[hour] = Weather._wind_angle;   // a new hour would step the wind
        Func<int, Vector3> drift = wind =>
        {
            float heading = Weather._wind_angle - wind;
            // Heading is the wind angle minus the wanted apparent wind, kept in (0, 360] with a
            // half-degree offset. Wind 90 and a wanted 100 give -10, which becomes 350.5.
            Simulation._boat.transform.rotation = Quaternion.Euler(0, heading <= 0 ? heading + 360.5f : heading - 0.5f, 0);
            // One second of simulation updates the apparent wind and the drift force before both
            // are read.
            Host.Run(1f);
            Assert.Equal(wind, Weather._apparent_wind);
            return Simulation._boat.constantForce.force;
        };
        // At each band edge, one more degree of apparent wind must change the force by less than
        // 5% of the drag force.
        foreach (int band in new[] { 100, 180, 280 })
            Assert.True(Vector3.Distance(drift(band), drift(band + 1)) < Simulation._drag_force * 0.05f, "past " + band);
    }

    [Fact]
    public void BookingAPassengerPutsThemAboardWithTheTimer()
    {
        // The first run stops with the booking screen open, before any choice is made.
        string log = Play(NewCareer + "click bidSkipButton\nwait 1\n" + Port + Dock + "wait 11\n" + ClickTourist);
        Assert.NotNull(Simulation._selectedPassenger);
        Assert.True(Drawn(Simulation._selectedPassenger.name) && Drawn(Simulation._ports[Simulation._destination_port]));
        Assert.True(Button("bidAcceptButton") && Button("bidSkipButton"));
        Assert.Contains("(destination: Port" + Simulation._destination_port, log);

        Play(NewCareer + "click bidSkipButton\nwait 1\n" + Port + Dock + "wait 11\n" + ClickTourist + "click bidAcceptButton\nwait 1\n");
        Assert.True(Drawn(StartGame.str_BidSuccess));
        // Fare and destination are kept here because closing the result clears the booking state.
        int fare = Simulation._bid_earnings, destination = Simulation._destination_port;
        Assert.True(Drawn(fare + StartGame.moneySymbol));
        Host.Click("bidOK");
        Host.Run(2);
        Assert.NotNull(Simulation._tourist);
        Assert.Null(Simulation._selectedPassenger);
        Assert.False(Simulation._mode_port);
        // The timer set for the trip must be positive and at most 5000.
        Assert.InRange(Simulation._player_time_remaining, 1, 5000);
        Assert.NotEqual("", CountdownTimer._Timer_text);
        Assert.True(Drawn(StartGame.str_headingTo + Simulation._ports[destination]));
    }

    [Fact]
    public void SkipClearsTheChoiceAndUndockLeavesWithoutAPassenger()
    {
        Play(NewCareer + "click bidSkipButton\nwait 1\n" + Port + Dock + "wait 11\n" + ClickTourist + "click bidSkipButton\nwait 1\n");
        Assert.Null(Simulation._selectedPassenger);
        Assert.Equal(-1, Simulation._destination_port);
        // Skipping shows every tourist on the quay again.
        Assert.All(Tourists(), t => Assert.True(t.renderer.enabled));
        Assert.True(Simulation._mode_port);
        Host.Click("b_Undock");
        Host.Run(1);
        Assert.False(Simulation._mode_port);
        Assert.Null(Simulation._tourist);
        // After undocking, _b_anchor is 1; it is 2 while anchored and 0 while sailing.
        Assert.Equal(1, Simulation._b_anchor);
        Assert.Empty(GameObject.FindGameObjectsWithTag("ropeLink"));
        Assert.False(Simulation.BIDPassenger_inst.gameObject.activeSelf);
    }

    [Fact]
    public void DeliveringAtTheDestinationPaysFareRentAndLicencesLessThePortFee()
    {
        // The saved trip ends in port 25 with a fare of 700 to collect; the start boat earns no licence (ParkingZone:478).
        Rich("wait 1\n" + Port.Replace("wait 2", "wait 1") + Dock.Replace("wait 9", "wait 0"));
        // Setting the fare after docking starts, but before the nine seconds run, fixes the payout
        // the asserts work from.
        Simulation._bid_earnings = 700;
        int before = Money(), fee = 20 + 5 * Simulation._portsReputation[25];
        Host.Run(9);
        // The breakdown shows rent 0, licences 0 and the fee as a negative amount.
        Assert.True(Drawn("0" + StartGame.moneySymbol + " / 0" + StartGame.moneySymbol + " / -" + fee + StartGame.moneySymbol));
        // The total is fare less fee: with a fee of 40, 660.
        Assert.True(Drawn((700 - fee) + StartGame.moneySymbol));
        Assert.Equal(before + 700 - fee, Money());
        Assert.Equal(-1, Simulation._destination_port);
        // Journeys are shown as completed over total.
        Assert.Equal("1/1", Simulation._player_journeys_completed);
        Host.Click("bidOK");
        Host.Run(3);
        Assert.True(Simulation._mode_port);
    }

    [Fact]
    public void ATimerThatRunsOutFailsTheJourney()
    {
        Play(NewCareer + "click bidSkipButton\nwait 1\n");
        int rep = Simulation._player_reputation;
        // A trip to port 3 with two seconds left, with the timer started directly so four seconds
        // are enough to run it out.
        Simulation._destination_port = 3;
        Simulation._player_time_remaining = 2;
        Simulation.Countdown_inst.startTimer();
        Host.Run(4);
        Assert.Equal(-1, Simulation._destination_port);
        // -999 marks a timer that has run out.
        Assert.Equal(-999, Simulation._player_time_remaining);
        Assert.Equal("0/1", Simulation._player_journeys_completed);
        // A failed journey costs between 10 and 20 reputation.
        Assert.InRange(Simulation._player_reputation, rep - 20, rep - 10);
        Assert.True(Drawn(StartGame.c_str11));
    }

    [Fact]
    public void ATripWhoseTimerRanOutCountsOnceWhenThePassengerLeavesAtTheNextDock()
    {
        string prefs = NewPrefs();
        Play(NewCareer + "click bidSkipButton\nwait 1\n" + Save, prefs);
        PlayerPrefs.SetInt("Destination Port", 25);
        // Three seconds run out while docking, so the passenger is still aboard when the boat
        // docks.
        PlayerPrefs.SetInt("Player Time Remaining", 3);
        // A spawn index and prefab name let the continued career restore the passenger.
        PlayerPrefs.SetInt("Tourist Spawn", 0);
        PlayerPrefs.SetString("Tourist Prefab", "NPCWoman1A");
        PlayerPrefs.Save();
        Play(Continue + Port + Dock, prefs);
        Assert.True(Drawn(StartGame.c_str12g));
        // "0/1" rather than "0/2": the failed trip is counted once, not again when the passenger
        // leaves.
        Assert.Equal("0/1", Simulation._player_journeys_completed);
    }

    /// <summary>
    /// Opens the menu through its GUI button and switches to the boat-buying tab.
    /// </summary>
    static readonly string BoatMenu = "wait 11\nbutton Show Menu\nwait 2\nclick " + StartGame.str_TabBoatBuy + "\nwait 2\n";

    [Fact]
    public void BuyingABoatInPortWithAndWithoutTheMoney()
    {
        // With 4000 less the fee, the boat one arrow to the right costs more than the player has,
        // so the purchase is refused.
        Play(NewCareer + "click bidSkipButton\nwait 1\n" + Port + Dock + BoatMenu + "click arrowRight\nwait 2\nclick bidAcceptButton\nwait 1\n");
        int money = Money();
        Assert.True(Drawn(StartGame.str_NotEnoughMoney));
        Assert.True(Drawn(StartGame.str_Boat_Price) && Drawn(Simulation._boatDescr[3]));
        Assert.Equal("TOURISTBOAT", Simulation._player_boat);
        Host.Click("bidSkipButton");
        Host.Run(1);
        Assert.False(Simulation._mode_buyBoat);
        Assert.False(Simulation.BIDBoat_inst.gameObject.activeSelf);
        // Skipping the refused purchase leaves the money unchanged.
        Assert.Equal(money, Money());

        // bidOK first closes the delivery result of the saved trip to port 25, then the boat menu
        // opens on the first boat for sale.
        Rich(Port + Dock + "click bidOK\nwait 3\n" + BoatMenu + "click bidAcceptButton\nwait 6\n");
        Assert.Equal("POWERBOAT-1", Simulation._player_boat);
        Assert.Equal("POWERBOAT-1(Clone)", Simulation._boat.name);
        // 30000 less the port fee and the 10000 boat price.
        Assert.Equal(30000 - Simulation.Functions_inst.calculatePortFee(25) - 10000, Money());
        Assert.Contains(Simulation._boatDescr[1], Simulation._boatOwnedNames);
        Assert.False(Simulation._mode_buyBoat);
    }

    [Fact]
    public void PressingBuyAnArrowOrSkipDuringTheStampBuysTheBoatOnce()
    {
        // buy, buy again, the next boat's arrow, then skip, all while the stamp fades
        Rich(Port + Dock + "click bidOK\nwait 3\n" + BoatMenu + "click bidAcceptButton\nwait 0.5\nclick bidAcceptButton\nwait 0.5\nclick arrowRight#2\nwait 0.5\nclick bidSkipButton\nwait 6\n");
        Assert.Equal("POWERBOAT-1", Simulation._player_boat);
        Assert.Equal(30000 - Simulation.Functions_inst.calculatePortFee(25) - 10000, Money());
        // One entry for the starting boat at 5000 and only one for the bought boat, so the
        // repeated presses added nothing.
        Assert.Equal(new[] { 5000, 10000 }, Simulation._boatOwnedBuyPrices);
    }

    [Fact]
    public void ShuttingTheBoatScreenDuringTheStampLeavesTheHullAsItWas()
    {
        Rich(Port + Dock + "click bidOK\nwait 3\n" + BoatMenu);
        // Setting the damage just before buying shows whether the aborted purchase touched the
        // hull.
        Simulation._player_damage = -300;
        Host.Click("bidAcceptButton");
        Host.Run(0.5f);
        // Holding Show Menu for a tenth of a second shuts the boat screen while the stamp is still
        // fading.
        Host.HoldButton("Show Menu", 0.1f);
        Host.Run(5f);
        Assert.Equal(("TOURISTBOAT", -300), (Simulation._player_boat, Simulation._player_damage));
    }

    [Fact]
    public void WinningAPropertyAuctionOwnsItAndTakesTheMoney()
    {
        string log = Rich(Offer + "click bidAcceptButton\nwait 1\n");
        // The auction log names the player as the winner.
        Assert.Contains("@@ ADDED. Skipper:ME", log);
        Assert.True(Drawn(StartGame.str_propSuccess));
        Assert.Single(Simulation._ownedPropertyIds);
        Assert.Equal(0, Simulation._ownedSalePrices[0]);   // no sale price yet: the Sell tab offers 60% of the price paid
        Assert.Equal("1", Simulation._ownedProperties);
        // The price paid is taken straight from the 30000.
        Assert.Equal(30000 - Simulation._ownedBuyPrices[0], Money());
        // Winning raises the player's reputation above 40.
        Assert.True(Simulation._player_reputation > 40);
        Host.Click("bidOK");
        Host.Run(1);
        Assert.False(Simulation.BIDProperty_inst.gameObject.activeSelf);
    }

    [Fact]
    public void SkippingOrLackingMoneyLetsARivalOrNobodyHaveTheProperty()
    {
        Play(NewCareer + "click bidSkipButton\nwait 1\n");
        BID_Property auction = Simulation.BIDProperty_inst;
        auction.gameObject.active = true;
        int props = Simulation._portsCaptainsProperties.Count, rep = Simulation._player_reputation;
        // Setting the money here puts the player above every rival's bid, which is why skipping
        // goes to a rival.
        Simulation._player_money = "30000";   // above any bid the random rivals make, so skipping hands it to one
        auction.showInfo(2, null, 3, -1, 30);
        Host.Click("bidSkipButton");
        Host.Run(1);
        Assert.True(Drawn(StartGame.str_propFail));
        Assert.Equal(props + 1, Simulation._portsCaptainsProperties.Count);
        // A rival's property is stored as a Vector3: x is the last showInfo argument (30), z the
        // first (2), and y the rival's id, which must be one of the bidders.
        Vector3 won = Simulation._portsCaptainsProperties.Last();
        Assert.Equal(new Vector2(30, 2), new Vector2(won.x, won.z));
        Assert.Contains((int)won.y, Simulation._bidders);
        // Losing the auction costs between 10 and 20 reputation.
        Assert.InRange(Simulation._player_reputation, rep - 20, rep - 10);
        Assert.Empty(Simulation._ownedPropertyIds);

        // 100 is too little for the next auction, so accepting only closes it without a purchase.
        Simulation._player_money = "100";
        auction.showInfo(0, null, 1, -1, 30);
        Host.Run(1);
        Assert.True(Drawn(StartGame.str_NotEnoughMoney));
        Host.Click("bidAcceptButton");
        Host.Run(1);
        Assert.False(auction.gameObject.activeSelf);
        Assert.Empty(Simulation._ownedPropertyIds);
        Assert.Equal("100", Simulation._player_money);
    }

    [Fact]
    public void LeavingAHarbourNeverEnteredIsHarmless()
    {
        // DockingSensor:91 read the camera position that only an enter it did not ignore sets.
        string log = Play(NewCareer + "click bidSkipButton\nwait 1\nexit Port25/DockingSensor\n");
        // No exception in the log means the exit was ignored cleanly.
        Assert.DoesNotContain("Exception", log);
        Assert.True(Simulation._mode_sailing);
        Assert.Equal(0, Simulation._b_anchor);
    }

    [Fact]
    public void AnAuctionInPortLeavesThreeRivalsForTheBooking()
    {
        // BID_Property:309/319 drew one to three rivals into the port's list that BID_Passenger:196-198 reads three of.
        Play(NewCareer + "click bidSkipButton\nwait 1\n" + Port);
        // Twelve auctions with i % 8 cycling the first argument through 0 to 7; after each one
        // there must still be exactly three distinct bidders.
        for (int i = 0; i < 12; i++)
        {
            Simulation.BIDProperty_inst.showInfo(i % 8, null, 1, -1, 25);
            Assert.Equal(3, Simulation._bidders.Distinct().Count());
        }
        Simulation.BIDProperty_inst.closeHUD();
        // The passenger booking opens on the Booking tab even after all those auctions.
        Simulation.BIDPassenger_inst.showInfo(new List<int> { 3, 5, 200, 10, 20, 30 });
        Assert.Equal(Tab1.Booking, Simulation.BIDPassenger_inst.currentTab);
    }
}
