// Issue 4's jobs through the game's own classes, on the few objects of the game scene they use: the treasure
// hunt, pause and back to the menu, the camera keys and previews, booking a tourist; then the rules under them.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ClassesTests
{
    StringWriter log = new StringWriter();
    GameObject boat, swimGroup;
    Treasure treasure;

    static T Make<T>(string name, bool active = true, bool enabled = true) where T : Behaviour
    {
        GameObject g = new GameObject(name);
        g.SetActive(active);
        T b = g.AddComponent<T>();
        b.enabled = enabled;
        return b;
    }

    static GameObject Child(GameObject parent, string name, params Type[] types)
    {
        GameObject g = new GameObject(name, types);
        g.transform.parent = parent.transform;
        return g;
    }

    bool Shows(string text) { return Host.GuiLines.Any(l => l.Contains(text.Replace("\n", " / "))); }

    /// <summary>The main camera with its style cameras and views, the player's boat, and what Treasure and Dive use.</summary>
    void Sea()
    {
        Host.Reset();
        Host.PrefsPath = Path.Combine(Path.GetTempPath(), "classes-" + Guid.NewGuid() + ".prefs");
        Host.Log = log;
        GameObject cam = new GameObject("Main Camera", typeof(Camera), typeof(BlurEffect), typeof(Cameras), typeof(CameraFirstPerson),
            typeof(CameraSkipper), typeof(CameraFollow), typeof(CameraOrbit), typeof(CameraDock), typeof(CameraPhoto), typeof(CameraRescue),
            typeof(CameraFollowCharacter), typeof(CameraSwim), typeof(CameraPreview)) { tag = "MainCamera" };
        foreach (string style in new[] { "DEFAULT", "TROPIC", "CINEMATIC", "OLDSTYLE", "UNDERWATER" })
            Child(cam, "Camera-" + style, typeof(Camera));
        StartGame._game_style = StartGame._player_hero = 0;
        Simulation.activateCamera(0);
        boat = Simulation._boat = new GameObject("TOURISTBOAT", typeof(BoxCollider), typeof(Map)) { tag = "Boat" };
        boat.GetComponent<Map>().enabled = false;
        boat.transform.position = new Vector3(100, 0, 200);
        Simulation._hero_spawn_point = Child(boat, "HeroSpawn").transform;
        Simulation._boatCameraSpawn = Child(boat, "BoatCameraSpawn").transform;
        Simulation._skipper = Child(boat, "skipper");
        cam.transform.position = boat.transform.TransformPoint(0, 4, -30);
        Cameras.SelectCamera(3);

        Simulation.Functions_inst = Make<Functions>("Functions");
        Simulation.PopUp_inst = Make<PopUp>("PopUp");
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
        swimGroup = Simulation._swimGroup = new GameObject("SwimGroup", typeof(AudioSource), typeof(Swim));
        swimGroup.GetComponent<Swim>().enabled = false;
        Dive dive = Make<Dive>("Dive", false);
        dive.oxygene = new Texture[12];
        Simulation._dive = dive.gameObject;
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
        Host.RegisterResource("spots/TreasureSpot", () =>
        {
            GameObject spot = new GameObject("TreasureSpot", typeof(SphereCollider), typeof(TreasureZone));
            Child(spot, "TreasureLabel");
            return spot;
        });
        treasure = Simulation.Treasure_inst = Make<Treasure>("Treasure");
        treasure.treasurePics = Enumerable.Range(0, 7).Select(i => new Texture2D(8, 8) { name = "story" + i }).ToArray();
        treasure.treasureSpot = Resources.Load("spots/TreasureSpot") as GameObject;
        treasure.offerInterval = 1;

        Simulation._mode_sailing = true;
        Simulation._mode_port = Simulation._mode_docking = Simulation._mode_menu = Simulation._mode_treasure = Simulation._mode_dive = false;
        Simulation._mode_pirate = Simulation._mode_storm = Simulation._mode_preview = Simulation._tutorial_mode = Pause._IsGamePaused = false;
        Simulation._missionId = Simulation._destination_port = Simulation._treasureStoriesIndex = -1;
        Simulation._player_damage = -547;
        Simulation._player_money = "4000";
        Simulation._player_boat = "TOURISTBOAT";
        Simulation._b_dive = Simulation._b_radar = 0;
        Simulation._swimmer = null;
        Simulation._treasureTimes = 1000;
    }

    void StartDive(int gear)
    {
        Simulation._divingGear = gear;
        treasure.StartCoroutine(treasure.dive());
        Host.Step();
    }

    void NoErrors() { Assert.True(!log.ToString().Contains("Exception"), log.ToString()); }

    [Fact]
    public void TreasureHunt_OfferedAcceptedFoundAndDiveEndedByTheButton()
    {
        Sea();
        Simulation._treasureTimes = 2;
        Host.Run(1.1f);
        Assert.False(Simulation.BIDOther_inst.gameObject.activeSelf);
        Host.Run(1f);
        Host.Step(); Host.Step();
        Assert.True(Shows(StartGame.str_TreasureQuest) && Shows(StartGame.str_treasure0));
        Assert.InRange(Simulation._treasureTimes, 3, 7);

        Host.Click("bidAcceptButton");
        Host.Run(1.5f);
        GameObject spot = GameObject.FindWithTag("TreasureSpot");
        Assert.True(Simulation._mode_treasure && spot != null && !Simulation._mode_menu);
        Assert.InRange(Vector3.Distance(spot.transform.position, boat.transform.position), 250f, 600f);
        Assert.Equal(spot.transform.position, Simulation._treasurePosition);
        Assert.InRange(Vector2.Distance(Simulation._targetTreasure, new Vector2(spot.transform.position.x, spot.transform.position.z)), 0f, 30f);
        Assert.True(Shows(StartGame.str_treasureSeek));

        Host.Run(10f);
        boat.transform.position = spot.transform.position;
        spot.SendMessage("OnTriggerEnter", boat.GetComponent<Collider>());
        Assert.Equal(1, Simulation._b_dive);
        StartDive(200);
        Assert.True(Simulation._mode_dive && Simulation._b_dive == 2 && Simulation._dive.activeSelf && Simulation._swimmer != null);
        Assert.True(Simulation._cameraIndex == 9 && Simulation._camera.GetComponent<CameraSwim>().enabled && CameraSwim.target == swimGroup.transform);
        Assert.Equal("Camera-UNDERWATER", Simulation._camera_inner.name);

        treasure.StartCoroutine(treasure.backToBoat(1));
        Host.Run(1.2f);
        Assert.False(Simulation._mode_dive || Simulation._dive.activeSelf || Simulation._mode_treasure);
        Assert.True(Simulation._swimmer == null && GameObject.FindWithTag("TreasureSpot") == null);
        Assert.True(Simulation._cameraIndex == 3 && Simulation._camera.GetComponent<CameraOrbit>().enabled);
        Assert.Equal("Camera-DEFAULT", Simulation._camera_inner.name);
        Assert.Equal("4000", Simulation._player_money);
        Assert.True(Shows(StartGame.str_diveAborted));
        NoErrors();
    }

    [Fact]
    public void TreasureDive_FindingTheTreasurePaysAndRunningOutOfAirEndsIt()
    {
        Sea();
        treasure.StartCoroutine(treasure.setRandomTreasurePosition());
        treasure.goForTreasure();
        Simulation._treasureMoney = 1500;
        StartDive(300);
        swimGroup.transform.position = new Vector3(Simulation._targetTreasure.x, -12, Simulation._targetTreasure.y);
        Host.Run(1.2f);
        Assert.Equal("5500", Simulation._player_money);
        Assert.False(Simulation._mode_dive || Simulation._mode_treasure);
        Assert.True(Shows(string.Format(StartGame.str_diveSuccess, "1500" + StartGame.moneySymbol)));

        Sea();
        StartDive(30);
        Host.Run(50f);
        Assert.True(Simulation._mode_dive);
        Host.Run(3f);
        Assert.False(Simulation._mode_dive || Simulation._dive.activeSelf || Simulation._divingGear != 0 || Simulation._player_money != "4000");
        Assert.True(Shows(StartGame.str_outofoxygene));
        NoErrors();
    }

    [Fact]
    public void PauseStopsTimeAndBackToMenuSavesAndLoadsTheMenuWithTheFlag()
    {
        Sea();
        // The menu scene as the player's builder makes it: StartGame once, kept across loads.
        Host.RegisterScene("Menu", () =>
        {
            if (Object.FindObjectOfType(typeof(StartGame)) == null)
                Object.DontDestroyOnLoad(new GameObject("StartGame", typeof(StartGame)));
        });
        Object.DontDestroyOnLoad(new GameObject("StartGame", typeof(StartGame)));
        new GameObject("Pause", typeof(Pause));
        Host.Step();

        Host.HoldKey(KeyCode.Escape, 0.01f);
        Host.Step();
        float t = Time.time;
        Host.Run(1f);
        Assert.True(Pause._IsGamePaused && Time.timeScale == 0 && Time.time == t);
        Assert.True(Shows(StartGame.str_Continue) && Shows(StartGame.str_backToMenu));
        Host.Click(StartGame.str_Continue);
        Host.Step();
        Assert.False(Pause._IsGamePaused);
        Assert.Equal(1f, Time.timeScale);

        Host.HoldKey(KeyCode.Escape, 0.01f);
        Host.Step();
        Host.Click(StartGame.str_backToMenu);
        Host.Step(); Host.Step();
        Assert.True(Shows(StartGame.str_areYouSure));
        Host.Click(StartGame.str_backToMenu);
        Host.Run(0.5f);
        Assert.Equal("TOURISTBOAT", PlayerPrefs.GetString("Player Boat"));
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(StartGame._backFromGame && Pause._UnloadTerrains && !Pause._IsGamePaused && Time.timeScale == 1);
        Assert.Single(Object.FindObjectsOfType(typeof(StartGame)));
        Assert.True(Simulation.Functions_inst == null && Simulation._boat == null);
        NoErrors();
    }

    [Fact]
    public void CameraKeysSelectTheirViewAndPreviewsGiveTheViewBack()
    {
        Sea();
        Host.Step();
        Transform cam = Simulation._camera.transform;
        foreach (var (button, index, view) in new[] { ("Camera Action", 2, typeof(CameraFollow)), ("Camera On Board", 1, typeof(CameraSkipper)),
            ("Camera First Person", 0, typeof(CameraFirstPerson)), ("Camera Orbit", 3, typeof(CameraOrbit)) })
        {
            Host.HoldButton(button, 0.01f);
            Host.Run(0.5f);
            Assert.Equal(index, Simulation._cameraIndex);
            Assert.Equal(new[] { view }, Simulation._camera.GetComponents<Behaviour>().Where(b => b.enabled && b is MonoBehaviour && !(b is Cameras) && b.GetType().Name.StartsWith("Camera")).Select(b => b.GetType()));
        }
        Assert.InRange(Vector3.Distance(cam.position, boat.transform.position), 12f, 80f);
        Assert.True(Vector3.Dot(cam.forward, (boat.transform.position - cam.position).normalized) > 0.99f);

        // Mission3's way: preview mode, camera 8, then only the index is put back after 2 s.
        GameObject tornado = new GameObject("Tornado");
        tornado.transform.position = new Vector3(400, 0, 400);
        Vector3 at = tornado.transform.position + new Vector3(30, 3, 0);
        Simulation._mode_preview = true;
        Simulation._camera_inner.depth = 0;
        Cameras.SelectCamera(8);
        CameraPreview preview = Simulation._camera.GetComponent<CameraPreview>();
        preview.StartCoroutine(preview.showTornado(at, tornado));
        Host.Step();
        Assert.Equal(at, cam.position);
        Assert.True(Vector3.Dot(cam.forward, (tornado.transform.position - at).normalized) > 0.99f);
        Simulation._cameraIndex = 3;
        Host.Run(2.1f);
        Assert.False(Simulation._mode_preview || preview.enabled);
        Assert.True(Simulation._cameraIndex == 3 && Simulation._camera.GetComponent<CameraOrbit>().enabled);
        Assert.Equal(-1f, Simulation._camera_inner.depth);

        // A special view is not left by key.
        Cameras.SelectCamera(5);
        Host.HoldButton("Camera Orbit", 0.01f);
        Host.Run(0.2f);
        Assert.Equal(5, Simulation._cameraIndex);
        NoErrors();
    }

    [Fact]
    public void ClickingATouristInPortOpensBookingWithTheTouristsTrip()
    {
        Sea();
        boat.SetActive(false);
        BoatValues values = boat.AddComponent<BoatValues>();
        values.boatValues = new[] { 0, 0, 1 };
        values.boat_velocity = 10;
        boat.AddComponent<MoveBoat>().enabled = false;
        boat.SetActive(true);
        Simulation.BIDPassenger_inst = Make<BID_Passenger>("BID_Passenger");
        Simulation._ports = Enumerable.Range(0, 52).Select(i => "Port" + i).ToArray();
        Simulation._portsPosition = Enumerable.Range(0, 52).Select(i => new Vector2(i * 100, 0)).ToArray();
        Simulation._totalPorts = 52;
        Simulation._current_port = 3;
        Simulation._player_reputation = 100;
        Simulation._bidders = new System.Collections.Generic.List<int> { 1, 4, 7 };
        Simulation._captains = new UnityScript.Lang.Array(Enumerable.Range(0, 9).Select(i => (object)("Captain" + i)).ToArray());
        Simulation._captainsRep = Enumerable.Range(0, 9).Select(i => 50 * i).ToArray();
        Simulation._tourist = Simulation._selectedPassenger = null;
        GameObject[] labels = new[] { "Maria", "Nikos" }.Select(n =>
        {
            GameObject group = new GameObject(n + "(Clone)");
            Child(group, "Tourist");
            GameObject label = Child(group, n, typeof(MeshRenderer), typeof(BoxCollider), typeof(ClickMan));
            label.tag = "character";
            return label;
        }).ToArray();

        labels[0].SendMessage("OnMouseDown");
        Assert.Null(Simulation._selectedPassenger);
        Simulation._mode_port = true;
        labels[0].SendMessage("OnMouseDown");
        Host.Step();
        int destination = Simulation._destination_port;
        Assert.Same(labels[0], Simulation._selectedPassenger);
        Assert.True(destination >= 0 && destination < 52 && destination != 3);
        Assert.Equal(Tab1.Booking, Simulation.BIDPassenger_inst.currentTab);
        Assert.True(Shows("Maria") && Shows("Port" + destination) && Shows("Captain1"));   // the first rival (1 to 3 drawn)
        Assert.True(labels.All(l => !l.GetComponent<Renderer>().enabled));

        Host.Click("bidSkipButton");
        Host.Step();
        Assert.True(Simulation._selectedPassenger == null && labels.All(l => l.GetComponent<Renderer>().enabled));
        labels[0].SendMessage("OnMouseDown");
        Assert.Equal(destination, Simulation._destination_port);
        NoErrors();
    }

    [Fact]
    public void DiveAir_AnyGearGivesTheGaugeStepAndAFiniteBreathingVolume()
    {
        foreach (int gear in new[] { 1, 49, 50, 51, 99, 600 })
        {
            Sea();
            StartDive(gear);
            Dive dive = Simulation._dive.GetComponent<Dive>();
            Assert.Equal((gear + 49) / 50 - 1, dive.oxygene_ind);
            Assert.InRange(swimGroup.GetComponent<AudioSource>().volume, 0.1f, 3.5f);
        }
    }

    [Fact]
    public void SampleRemove_PutsKDistinctRandomIndicesFirstThenTheRest_AndShuffleKeepsTheValues()
    {
        Host.Reset();
        int[] firstCounts = new int[9];
        for (int run = 0; run < 300; run++)
        {
            int[] sample = RandFuncs.SampleRemove(9, 3);
            Assert.Equal(Enumerable.Range(0, 9), sample.OrderBy(i => i));
            foreach (int i in sample.Take(3))
                firstCounts[i]++;
        }
        Assert.All(firstCounts, c => Assert.InRange(c, 40, 160));
        Assert.Equal(new[] { 0, 1 }, RandFuncs.SampleRemove(2, 5).OrderBy(i => i));

        int[] skippers = Enumerable.Range(0, 9).ToArray();
        RandFuncs.Shuffle(skippers);
        Assert.Equal(Enumerable.Range(0, 9), skippers.OrderBy(i => i));
    }
}
