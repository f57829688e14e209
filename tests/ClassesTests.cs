// Issue 4's jobs through the player: the treasure hunt, pause and back to the menu, the camera keys; then the rules
// under them, on the few objects of the game scene they use: booking a tourist, the dive's air, the random picks.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Tests either play a whole new career through PlayerRun scripts, with checks run between the
/// script pieces, or build a small scene with Sea and call the game objects directly. Only the
/// Sea-based tests route Host output into log, so only those can use NoErrors.
/// </summary>
public class ClassesTests
{
    /// <summary>
    /// Collects everything Host writes once Sea sets Host.Log to it; NoErrors searches this text.
    /// </summary>
    StringWriter log = new StringWriter();
    /// <summary>
    /// Sea fills these and keeps them so tests can reach the boat and the swim group; tests that
    /// skip Sea leave them null.
    /// </summary>
    GameObject boat, swimGroup;
    Treasure treasure;

    /// <summary>
    /// Activation is set before AddComponent, so on an inactive object Unity holds back the
    /// component's Awake until the object is activated. Passing enabled false leaves the component
    /// in the scene, where it can be called directly, but keeps its Start and Update from running.
    /// </summary>
    static T Make<T>(string name, bool active = true, bool enabled = true) where T : Behaviour
    {
        GameObject g = new GameObject(name);
        g.SetActive(active);
        T b = g.AddComponent<T>();
        b.enabled = enabled;
        return b;
    }

    /// <summary>
    /// Components are created with the object, and the object is then parented so that it moves
    /// with parent and can be found by name under it.
    /// </summary>
    static GameObject Child(GameObject parent, string name, params Type[] types)
    {
        GameObject g = new GameObject(name, types);
        g.transform.parent = parent.transform;
        return g;
    }

    /// <summary>The main camera with its style cameras and views, the player's boat, and what Treasure and Dive use.</summary>
    void Sea()
    {
        // Clears Host's state so nothing from an earlier test is left in the scene or in the
        // statics Host keeps.
        Host.Reset();
        // A new prefs file for each call keeps one test's saves out of the next test.
        Host.PrefsPath = Path.Combine(Path.GetTempPath(), "classes-" + Guid.NewGuid() + ".prefs");
        Host.Log = log;
        // One main camera carries every camera-style component. The tag makes it the object that a
        // MainCamera lookup finds.
        GameObject cam = new GameObject("Main Camera", typeof(Camera), typeof(BlurEffect), typeof(Cameras), typeof(CameraFirstPerson),
            typeof(CameraSkipper), typeof(CameraFollow), typeof(CameraOrbit), typeof(CameraDock), typeof(CameraPhoto), typeof(CameraRescue),
            typeof(CameraFollowCharacter), typeof(CameraSwim), typeof(CameraPreview)) { tag = "MainCamera" };
        // Adds one child Camera for each style name, each named "Camera-" followed by the style.
        foreach (string style in new[] { "DEFAULT", "TROPIC", "CINEMATIC", "OLDSTYLE", "UNDERWATER" })
            Child(cam, "Camera-" + style, typeof(Camera));
        StartGame._game_style = StartGame._player_hero = 0;
        Simulation.activateCamera(0);
        // The same object is both Simulation._boat and the object tagged "Boat". Its Map is
        // switched off so it does nothing until a test turns it on.
        boat = Simulation._boat = new GameObject("TOURISTBOAT", typeof(BoxCollider), typeof(Map)) { tag = "Boat" };
        boat.GetComponent<Map>().enabled = false;
        boat.transform.position = new Vector3(100, 0, 200);
        Simulation._hero_spawn_point = Child(boat, "HeroSpawn").transform;
        Simulation._boatCameraSpawn = Child(boat, "BoatCameraSpawn").transform;
        Simulation._skipper = Child(boat, "skipper");
        // Puts the camera 30 units behind the boat and 4 units above it, in the boat's own space.
        // It is then given index 3, which CameraKeysSelectTheirView ties to the CameraOrbit view.
        cam.transform.position = boat.transform.TransformPoint(0, 4, -30);
        Cameras.SelectCamera(3);

        // Creates each instance that Simulation holds. Those made with enabled false only serve
        // direct calls, and the three BID panels start inactive, so their Awake waits until they
        // are shown.
        Simulation.Functions_inst = Make<Functions>("Functions");
        Simulation.PopUp_inst = Make<PopUp>("PopUp");
        Simulation.Messages_inst = Make<Messages>("Messages", true, false);
        Simulation.Fader_inst = Make<FadeInOut>("Fader");
        Simulation.HUDTop_inst = Make<HUD_top>("HUD_top", true, false);
        Simulation.KeyPress_inst = Make<KeyPressControl>("KeyPressControl", true, false);
        Simulation.BIDOther_inst = Make<BID_Other>("BID_Other", false);
        Simulation.BIDBoat_inst = Make<BID_Boat>("BID_Boat", false);
        Simulation.BIDProperty_inst = Make<BID_Property>("BID_Property", false);
        Simulation.Performance_inst = Make<PerformanceInGame>("Performance", true, false);
        Simulation.Performance_inst.dayLight = Make<Light>("Sun");
        Simulation.Performance_inst.nightLight = Make<Light>("Moon");
        Simulation._click_snd = Make<AudioSource>("Sound-Click").gameObject;
        Simulation._ding_snd = Make<AudioSource>("Sound-Ding").gameObject;
        Simulation._mapObjects = new GameObject("Map");
        Simulation._mapMoverObjects = new GameObject("Map-Mover");
        Simulation._cameraStats = new GameObject("CameraStats");
        Simulation._cameraMap = new GameObject("CameraMap", typeof(Camera));
        Simulation._radar = new GameObject("Radar");
        Simulation._caustics = new GameObject("Caustics");
        // Swim stays disabled so the swim group does not move by itself until a dive uses it.
        swimGroup = Simulation._swimGroup = new GameObject("SwimGroup", typeof(AudioSource), typeof(Swim));
        swimGroup.GetComponent<Swim>().enabled = false;
        Dive dive = Make<Dive>("Dive", false);
        // Twelve empty slots for the oxygen gauge textures that Dive reads when the air gauge is
        // shown.
        dive.oxygene = new Texture[12];
        Simulation._dive = dive.gameObject;
        // Resources.Load runs the registered factory for this path. The hero comes with its
        // animation and diving scripts switched off and with the six accessory children that
        // HeroAccesories points to.
        Host.RegisterResource("hero/femaleHero", () =>
        {
            GameObject hero = new GameObject("femaleHero", typeof(Animation), typeof(HeroAnimation), typeof(HeroDiving), typeof(HeroAccesories));
            hero.GetComponent<HeroAnimation>().enabled = hero.GetComponent<HeroDiving>().enabled = false;
            HeroAccesories gear = hero.GetComponent<HeroAccesories>();
            gear.mask = Child(hero, "mask"); gear.pedilo1 = Child(hero, "pedilo1"); gear.pedilo2 = Child(hero, "pedilo2");
            gear.oxygene = Child(hero, "oxygene"); gear.sunglasses = Child(hero, "sunglasses");
            gear.bubbles = Child(hero, "bubbles", typeof(ParticleSystem));
            return hero;
        });
        // The treasure spot has a sphere trigger, a TreasureZone and a label child, and it is
        // loaded below as treasure.treasureSpot.
        Host.RegisterResource("spots/TreasureSpot", () =>
        {
            GameObject spot = new GameObject("TreasureSpot", typeof(SphereCollider), typeof(TreasureZone));
            Child(spot, "TreasureLabel");
            return spot;
        });
        treasure = Simulation.Treasure_inst = Make<Treasure>("Treasure");
        // Seven 8×8 textures named story0 to story6, one for each treasure story picture.
        treasure.treasurePics = Enumerable.Range(0, 7).Select(i => new Texture2D(8, 8) { name = "story" + i }).ToArray();
        treasure.treasureSpot = Resources.Load("spots/TreasureSpot") as GameObject;
        treasure.offerInterval = 1;

        // Only sailing mode is on. Every other mode flag and the pause flag start off, and the
        // mission, destination and story index start at -1.
        Simulation._mode_sailing = true;
        Simulation._mode_port = Simulation._mode_docking = Simulation._mode_menu = Simulation._mode_treasure = Simulation._mode_dive = false;
        Simulation._mode_pirate = Simulation._mode_storm = Simulation._mode_preview = Simulation._tutorial_mode = Pause._IsGamePaused = false;
        Simulation._missionId = Simulation._destination_port = Simulation._treasureStoriesIndex = -1;
        // -547 is the damage value that a repair restores in GameMenuTests, and FunctionsTests
        // shows damage counting up from it to 0.
        Simulation._player_damage = -547;
        Simulation._player_money = "4000";
        Simulation._player_boat = "TOURISTBOAT";
        Simulation._b_dive = Simulation._b_radar = 0;
        Simulation._swimmer = null;
        Simulation._treasureTimes = 1000;
    }

    /// <summary>
    /// Sets the air first because the dive coroutine reads it, and then moves one frame so the
    /// coroutine's first step has run before the asserts.
    /// </summary>
    void StartDive(int gear)
    {
        Simulation._divingGear = gear;
        treasure.StartCoroutine(treasure.dive());
        Host.Step();
    }

    /// <summary>
    /// The whole log text is the failure message, so a failing test shows what was logged.
    /// </summary>
    void NoErrors() { Assert.True(!log.ToString().Contains("Exception"), log.ToString()); }

    /// <summary>
    /// Shared opening script: pick the male hero, type the name, start a new career, let it load
    /// for 9 s, and skip the first bid offer.
    /// </summary>
    const string NewCareer = "mouse maleHero\ntype Skipper\nkey Return\nwait 5\nsend MenuGUI StartNewCareer\nwait 9\nclick bidSkipButton\nwait 1\n";

    /// <summary>
    /// Turns text into the line a GUI label prints in the output, with its line breaks shown as " /
    /// ".
    /// </summary>
    static string Gui(string text) { return "[label] " + text.Replace("\n", " / "); }

    [Fact]
    public void TreasureHunt_OfferedAcceptedDivedForAndFound()
    {
        int money = 0;
        // Key 1 asks for a treasure offer, which is then accepted, and the first check runs 3 s
        // later.
        string o = PlayerRun.Run(new PlayerRun.Steps(NewCareer + "key 1\nwait 1\nclick bidAcceptButton\nwait 3", (Action)(() =>
        {
            GameObject spot = GameObject.FindWithTag("TreasureSpot");
            Assert.True(Simulation._mode_treasure && spot != null);
            // The spot must be placed between 250 and 600 units from the boat.
            Assert.InRange(Vector3.Distance(spot.transform.position, Simulation._boat.transform.position), 250f, 600f);
        }), "enter TreasureSpot(Clone)\nwait 1\nclick b_Dive\nwait 2\nmouse 0 4\nwait 3", (Action)(() =>
        {
            Assert.True(Simulation._mode_dive && Simulation._cameraIndex == 9);
            Assert.InRange(Swim.speed, 25f, 35f);   // the mouse button held 3 s of its 4: 10 a second
            // Money is read before the treasure is found, so the reward can be compared exactly
            // afterwards.
            money = int.Parse(Simulation._player_money);
            // Puts the swimmers 12 units below the surface at the target. The target's x and y
            // give the world x and z.
            Simulation._swimGroup.transform.position = new Vector3(Simulation._targetTreasure.x, -12, Simulation._targetTreasure.y);
        }), "wait 2"));
        // Swim.speed is static, so it is reset here to keep it from carrying into other tests.
        Swim.speed = 0;
        Assert.Contains(Gui(StartGame.str_TreasureQuest), o);
        Assert.Equal(money + Simulation._treasureMoney, int.Parse(Simulation._player_money));
        Assert.False(Simulation._mode_dive || Simulation._mode_treasure);
        // After the find, the spot is gone and the camera is back on index 3.
        Assert.True(GameObject.FindWithTag("TreasureSpot") == null && Simulation._cameraIndex == 3);
    }

    [Fact]
    public void Pause_StopsTimeUntilContinued_BackToMenuSavesAndLoadsTheMenu()
    {
        float t = 0;
        // Escape pauses the game, Time.time is recorded, and after waiting 1 s the time must be
        // unchanged while timeScale is 0. Continue then resumes. Back to Menu is clicked twice,
        // and the are-you-sure text must appear in the output.
        string o = PlayerRun.Run(new PlayerRun.Steps(NewCareer + "key Escape", (Action)(() => t = Time.time), "wait 1",
            (Action)(() => Assert.True(Pause._IsGamePaused && Time.timeScale == 0 && Time.time == t)),
            "click " + StartGame.str_Continue, (Action)(() => Assert.True(!Pause._IsGamePaused && Time.timeScale == 1)),
            "key Escape\nclick " + StartGame.str_backToMenu + "\nclick " + StartGame.str_backToMenu + "\nwait 3"));
        Assert.Contains(Gui(StartGame.str_areYouSure), o);
        Assert.Contains("@@ Saving game...", o);
        // The save writes the boat name under the "Player Boat" key, the same key the prefs test
        // reads.
        Assert.Equal("TOURISTBOAT", PlayerPrefs.GetString("Player Boat"));
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(StartGame._backFromGame && !Pause._IsGamePaused);
    }

    [Fact]
    public void CameraKeysSelectTheirView()
    {
        // The list mixes script strings and checks, and PlayerRun.Steps runs them in order.
        var steps = new List<object> { NewCareer };
        // Each entry gives the input button, the camera index it must select, and the component
        // that must then be enabled.
        foreach (var (button, index, view) in new[] { ("Camera Action", 2, typeof(CameraFollow)), ("Camera On Board", 1, typeof(CameraSkipper)),
            ("Camera First Person", 0, typeof(CameraFirstPerson)), ("Camera Orbit", 3, typeof(CameraOrbit)) })
        {
            steps.Add("button " + button + "\nwait 0.5");
            // The button name is passed as the message, so a failure names the key that did not
            // switch.
            steps.Add((Action)(() => Assert.True(Simulation._cameraIndex == index && ((Behaviour)Simulation._camera.GetComponent(view)).enabled, button)));
        }
        string o = PlayerRun.Run(new PlayerRun.Steps(steps.ToArray()));
        Assert.Contains(Gui(StartGame._onboard_camera), o);
        Transform cam = Simulation._camera.transform;
        // A dot product above 0.99 means the camera points within about 8 degrees of the boat.
        Assert.True(Vector3.Dot(cam.forward, (Simulation._boat.transform.position - cam.position).normalized) > 0.99f);
    }

    [Fact]
    public void ClickingATouristBooksOnlyInPort_AndAgainAfterASkipWithTheSameTrip()
    {
        Sea();
        // The boat is switched off while BoatValues and MoveBoat are added, so their Awake runs
        // only after activation, once boatValues and boat_velocity are set.
        boat.SetActive(false);
        BoatValues values = boat.AddComponent<BoatValues>();
        values.boatValues = new[] { 0, 0, 1 };
        values.boat_velocity = 10;
        boat.AddComponent<MoveBoat>().enabled = false;
        boat.SetActive(true);
        Simulation.BIDPassenger_inst = Make<BID_Passenger>("BID_Passenger");
        // 52 ports spaced 100 units apart along x.
        Simulation._ports = Enumerable.Range(0, 52).Select(i => "Port" + i).ToArray();
        Simulation._portsPosition = Enumerable.Range(0, 52).Select(i => new Vector2(i * 100, 0)).ToArray();
        Simulation._totalPorts = 52;
        Simulation._current_port = 3;
        Simulation._player_reputation = 100;
        Simulation._bidders = new System.Collections.Generic.List<int> { 1, 4, 7 };
        // Nine captains with reputations 0, 50, …, 400.
        Simulation._captains = new UnityScript.Lang.Array(Enumerable.Range(0, 9).Select(i => (object)("Captain" + i)).ToArray());
        Simulation._captainsRep = Enumerable.Range(0, 9).Select(i => 50 * i).ToArray();
        Simulation._tourist = Simulation._selectedPassenger = null;
        // Two tourist groups named like instantiated clones. Each has a Tourist child and a
        // clickable label tagged "character" that carries ClickMan.
        GameObject[] labels = new[] { "Maria", "Nikos" }.Select(n =>
        {
            GameObject group = new GameObject(n + "(Clone)");
            Child(group, "Tourist");
            GameObject label = Child(group, n, typeof(MeshRenderer), typeof(BoxCollider), typeof(ClickMan));
            label.tag = "character";
            return label;
        }).ToArray();

        // Outside port mode a click must select no passenger.
        labels[0].SendMessage("OnMouseDown");
        Assert.Null(Simulation._selectedPassenger);
        Simulation._mode_port = true;
        labels[0].SendMessage("OnMouseDown");
        // One frame lets the booking finish before the destination is read.
        Host.Step();
        int destination = Simulation._destination_port;
        Assert.NotEqual(-1, destination);
        Host.Click("bidSkipButton");
        Host.Step();
        // After the skip, clicking the same tourist must offer the same destination again.
        labels[0].SendMessage("OnMouseDown");
        Assert.Equal(destination, Simulation._destination_port);
        NoErrors();
    }

    [Fact]
    public void DiveAir_GearCountsInGaugeStepsOfFiftyRoundedUp()
    {
        Sea();
        StartDive(51);
        Assert.Equal(1, Simulation._dive.GetComponent<Dive>().oxygene_ind);
        Assert.Equal(3.5f, swimGroup.GetComponent<AudioSource>().volume);
        NoErrors();
    }

    [Fact]
    public void SampleRemove_PutsKDistinctRandomIndicesFirstThenTheRest_AndShuffleKeepsTheValues()
    {
        Host.Reset();
        int[] firstCounts = new int[9];
        // 300 draws of 3 from 9 should put each index among the first three about 100 times (300 ×
        // 3 / 9). The range 40 to 160 allows for chance.
        for (int run = 0; run < 300; run++)
        {
            int[] sample = RandFuncs.SampleRemove(9, 3);
            // Sorted, the sample must be 0 to 8, so the whole result is a permutation and not only
            // the first three.
            Assert.Equal(Enumerable.Range(0, 9), sample.OrderBy(i => i));
            foreach (int i in sample.Take(3))
                firstCounts[i]++;
        }
        Assert.All(firstCounts, c => Assert.InRange(c, 40, 160));

        int[] skippers = Enumerable.Range(0, 9).ToArray();
        // Shuffle works in place, so the test checks that the array still holds 0 to 8.
        RandFuncs.Shuffle(skippers);
        Assert.Equal(Enumerable.Range(0, 9), skippers.OrderBy(i => i));
    }
}
