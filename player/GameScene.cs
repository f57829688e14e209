// The game's two scenes: "SplashIntro" (the loading bar that loads the game) and "_Mother_SCENE" (the game:
// the managers Simulation.Awake finds, the objects it and the other scripts find by name and tag, the cameras,
// the HUD, the world), plus the asset bundles and Resources prefabs the game loads. Art is blank placeholders.
using System;
using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

public static class GameScene
{
    /// <summary>Registers both scenes, the zone scenes, the bundles and the Resources the game loads.</summary>
    public static void Register()
    {
        Host.RegisterScene("SplashIntro", BuildSplash);
        Host.RegisterScene("_Mother_SCENE", BuildGame);
        // The player's `enter`/`exit` move the player's boat (tagged "Boat" by Simulation.SetBoatAsPlayer).
        Program.PlayerCollider = () => Simulation._boat != null ? Simulation._boat.collider : null;
        SceneWorld.RegisterZones();
        ScenePrefabs.Register();
    }

    /// <summary>The loading bar: ProgressBar loads the game scene and shows its progress.</summary>
    static void BuildSplash()
    {
        Go("ProgressBar").Add<ProgressBar>(p => p.levelToLoad = "_Mother_SCENE");
    }

    // The managers Simulation.Awake finds by type (one object each: Simulation switches some off by object),
    // and the game's other single scripts; Simulation comes first, so its Awake sees the whole scene and
    // switches objects off before they wake.
    static readonly Type[] managers =
    {
        typeof(Simulation), typeof(Functions), typeof(Messages), typeof(PopUp), typeof(FadeInOut), typeof(CountdownTimer),
        typeof(BID_Property), typeof(BID_Passenger), typeof(BID_Boat), typeof(BID_Other), typeof(HUD_top),
        typeof(HUD_indicators), typeof(KeyPressControl), typeof(HighScore), typeof(DockingMode), typeof(Properties),
        typeof(Treasure), typeof(Pause), typeof(PerformanceInGame), typeof(Ranking), typeof(Weather), typeof(TestAll),
    };

    /// <summary>The game scene.</summary>
    static void BuildGame()
    {
        // The port names and positions the ports and map signs are built from (Simulation.Awake fills them again).
        Simulation._totalPorts = 52;
        new Simulation().InitConstantArrays();
        var m = new Dictionary<Type, Component>();
        foreach (Type t in managers) m[t] = Go(t.Name, null, default(Vector3), null, t).GetComponent(t);
        // The menu tabs start clickable (1).
        HUD_top top = (HUD_top)m[typeof(HUD_top)];
        top.map = top.forecast = top.rank = top.sell = top.skipper_stat = top.property = top.boat = top.treasure = top.expenses = 1;
        ((Properties)m[typeof(Properties)]).propertiesTypes = new[] { 0, 1, 2, 3, 4, 5, 6, 7 };
        ((Ranking)m[typeof(Ranking)]).periodicalTime = 60f;
        ((BID_Boat)m[typeof(BID_Boat)]).grades = Texs("grade", 5);
        ((BID_Boat)m[typeof(BID_Boat)]).spawnPoint = Go("BoatSpawnPoint", null, new Vector3(0, 0, 20)).transform;
        BID_Other other = (BID_Other)m[typeof(BID_Other)];
        other.skippers = Texs("skipper", 10);
        other.rankTitles = Texs("rank", 6);
        // The pointer drawn in place of the system's (Cursor), with the two pictures BID_Other switches on the map.
        Go("Cursor").Add<Cursor>(c => { c.cursorImagePoint = other.cursorImagePoint; c.cursorImageDrag = other.cursorImageDrag; });
        other.propPrefab = Prefab("scene/PropertySign", () => Go("PropertySign", null, default(Vector3), null, typeof(MeshRenderer)));
        ((Treasure)m[typeof(Treasure)]).treasurePics = Texs("treasure", 7);
        ((Treasure)m[typeof(Treasure)]).treasureSpot = Prefab("scene/TreasureSpot", () =>
        {
            GameObject spot = Go("TreasureSpot", null, default(Vector3), "TreasureSpot", typeof(TreasureZone)).Trigger(15f);
            Go("TreasureLabel", spot, new Vector3(0, 20, 0), null, typeof(MeshRenderer));
            // The dive area's edge (Swim_Bounds): under water, out of the boat's reach, all round past 60 from the spot
            // (beyond the treasure's spread), four blocks of 200 laid like a pinwheel.
            for (int i = 0; i < 4; i++)
                Go("DiveBounds", spot, Quaternion.Euler(0, 90 * i, 0) * new Vector3(100, -16.5f, 160), null, typeof(Swim_Bounds), typeof(TriggerContacts))
                    .Trigger(new Vector3(320, 27, 200)).transform.localRotation = Quaternion.Euler(0, 90 * i, 0);
            return spot;
        });
        ((TestAll)m[typeof(TestAll)]).demo = false;
        Go("spawn_Underwater", null, new Vector3(0, -20, 0));

        Go("Tutorial", null, default(Vector3), null, typeof(AudioSource), typeof(Tutorial));
        BuildCameras();
        BuildControls();
        Light sun = BuildSky();
        PerformanceInGame perf = (PerformanceInGame)m[typeof(PerformanceInGame)];
        perf.dayLight = sun;
        perf.nightLight = GameObject.Find("NightLight").GetComponent<Light>();
        BuildTagged();
        SceneMenu.Build();
        SceneWorld.Build();
        SceneMissions.Build();
        ScenePort.Build();
        // A reef ahead of a new career's start (a few boat lengths on its heading); the contacts the host raises and
        // its printout of the needles.
        Go("Reef", null, new Vector3(-490, 0, 1512)).Add<BoxCollider>(c => c.size = new Vector3(10, 6, 10));
        Go("BoatContacts", null, default(Vector3), null, typeof(BoatContacts), typeof(SeaProbe));
    }

    /// <summary>
    /// The main camera (tagged MainCamera, with a rigidbody the game moves and freezes, and the camera scripts,
    /// all off until Cameras.SelectCamera switches one on), its five style cameras (Simulation.activateCamera picks one by
    /// StartGame._game_style) with their image effects and the underwater switch, and the rain around it.
    /// </summary>
    static void BuildCameras()
    {
        GameObject cam = Go("MainCamera", null, new Vector3(-533, 12, 1520), "MainCamera", typeof(Camera), typeof(AudioListener),
            typeof(BlurEffect), typeof(Cameras));
        cam.Add<Rigidbody>(r => { r.useGravity = false; r.isKinematic = true; });
        foreach (Type t in new[] { typeof(CameraFirstPerson), typeof(CameraSkipper), typeof(CameraFollow), typeof(CameraOrbit),
            typeof(CameraDock), typeof(CameraPhoto), typeof(CameraRescue), typeof(CameraFollowCharacter), typeof(CameraPreview), typeof(CameraSwim) })
        {
            MonoBehaviour b = (MonoBehaviour)cam.AddComponent(t);
            Fill(b);
            b.enabled = false;
        }
        foreach (string style in new[] { "DEFAULT", "TROPIC", "CINEMATIC", "OLDSTYLE", "UNDERWATER" })
        {
            GameObject c = Go("Camera-" + style, cam, default(Vector3), null, typeof(Camera), typeof(GUILayer), typeof(DepthOfField),
                typeof(AntialiasingAsPostEffect), typeof(WaterPostEffect), typeof(CameraUnderwater));
            c.GetComponent<CameraUnderwater>().UnderwaterFogDensity = 0.05f;
            c.GetComponent<Camera>().depth = -1;
            c.GetComponent<WaterPostEffect>().enabled = false;
        }
        GameObject rain = Go("Rain", cam, default(Vector3), null, typeof(AudioSource), typeof(ParticleEmitter));
        rain.GetComponent<AudioSource>().loop = true;
        Go("RainDrops", cam, new Vector3(0, 0, 1), null, typeof(ParticleEmitter), typeof(RainDrops));
        Go("CameraMap", null, new Vector3(0, 500, 0), null, typeof(Camera));
        Go("CameraStats", null, new Vector3(0, 600, 0), null, typeof(Camera));
    }

    /// <summary>The 3D throttle (handle and base) and sail winch (with its base) that Functions.setControls shows.</summary>
    static void BuildControls()
    {
        GameObject throttle = Go("Throttle", null, new Vector3(0, -1000, 0), "Throttle", typeof(MeshRenderer));
        Go("Throttle-Base", throttle, default(Vector3), "Throttle-Base", typeof(MeshRenderer));
        Go("Throttle-Handle", throttle, default(Vector3), "Throttle-Handle", typeof(MeshRenderer), typeof(ThrottleHandler));
        GameObject winch = Go("Winch", null, new Vector3(0, -1000, 0), "Winch", typeof(MeshRenderer), typeof(AudioSource), typeof(WinchHandler));
        Go("Winch-Wheel", winch, default(Vector3), null, typeof(MeshRenderer));
        Go("Winch-Base", null, new Vector3(0, -1000, 0), null, typeof(MeshRenderer));
    }

    /// <summary>
    /// TimeOfDay with its sun, night and underwater lights, cloud dome and cloud layers, the wind sound and
    /// the sky's materials and colours; the sky dome; the two wind zones the weather switches.
    /// </summary>
    static Light BuildSky()
    {
        Light sun = Go("Sun", null, new Vector3(0, 500, 0), null, typeof(Light)).GetComponent<Light>();
        Light night = Go("NightLight", null, new Vector3(0, 500, 0), null, typeof(Light)).GetComponent<Light>();
        Light under = Go("UnderwaterLight", null, new Vector3(0, -10, 0), null, typeof(Light)).GetComponent<Light>();
        // The sky's pieces keep over the camera at their heights (FollowCam).
        GameObject dome = Go("CloudDome", null, default(Vector3), null, typeof(MeshRenderer), typeof(FollowCam));
        GameObject high = Go("Clouds-High", null, new Vector3(0, 400, 0), null, typeof(ParticleEmitter), typeof(ParticleRenderer));
        high.Add<FollowCam>(f => f.pos_y = 400);
        GameObject low = Go("Clouds-Low", null, new Vector3(0, 250, 0), null, typeof(ParticleEmitter), typeof(ParticleRenderer));
        low.Add<FollowCam>(f => f.pos_y = 250);
        GameObject wind = Go("Wind-Blowing", null, default(Vector3), null, typeof(AudioSource));
        wind.GetComponent<AudioSource>().loop = true;
        Go("Skydome", null, default(Vector3), null, typeof(MeshRenderer), typeof(FollowCam));
        Go("WindZoneCalm", null, default(Vector3), "WindZoneCalm");
        Go("WindZoneStorm", null, default(Vector3), "WindZoneStorm");
        Go("TimeOfDay").Add<TimeOfDay>(t =>
        {
            t.sun = sun; t.nightlight = night; t.underwaterlight = under;
            t.Cloud_dome = dome; t.cloud_High = high; t.cloud_Low = low; t.wind = wind;
            t.NightFogDensity = 0.004f; t.DuskFogDensity = 0.003f; t.MorningFogDensity = 0.002f; t.MiddayFogDensity = 0.001f;
            t.StormFogDensity = 0.006f; t.UnderwaterFogDensity = 0.05f; t.DiveFogDensity = 0.04f;
            t.NightFogColor = new Color(0.05f, 0.07f, 0.15f); t.DuskFogColor = new Color(0.6f, 0.45f, 0.4f);
            t.MorningFogColor = new Color(0.7f, 0.75f, 0.8f); t.MiddayFogColor = new Color(0.75f, 0.85f, 0.95f);
            t.StormFogColor = new Color(0.4f, 0.42f, 0.45f); t.DiveFogColor = new Color(0.1f, 0.3f, 0.4f);
            t.NightAmbientLight = new Color(0.1f, 0.1f, 0.2f); t.DuskAmbientLight = new Color(0.4f, 0.3f, 0.3f);
            t.MorningAmbientLight = new Color(0.5f, 0.5f, 0.5f); t.MiddayAmbientLight = new Color(0.6f, 0.6f, 0.6f);
            t.DiveAmbientLight = new Color(0.2f, 0.4f, 0.5f);
            t.NightTint = new Color(0.2f, 0.2f, 0.3f); t.DuskTint = new Color(0.6f, 0.4f, 0.3f);
            t.MorningTint = new Color(0.5f, 0.5f, 0.6f); t.MiddayTint = new Color(0.5f, 0.6f, 0.7f);
            t.SunNightColor = new Color(0.2f, 0.2f, 0.4f); t.SunDayColor = new Color(1f, 0.95f, 0.85f);
        });
        return sun;
    }

    /// <summary>
    /// The other objects Simulation.Awake finds by tag or name: the ocean, the map and its mover, the wake,
    /// the boat selection stand, the timer, radar, dive, parking zone, caustics, swimmers, the four missions,
    /// the cruise ship, the port signs of the map, and the game's sounds and music.
    /// </summary>
    static void BuildTagged()
    {
        Go("Ocean", null, default(Vector3), "Water", typeof(Ocean));
        GameObject map = Go("@Map", null, new Vector3(0, -100, 0), "Map");
        Go("Map-Mover", null, new Vector3(0, -100, 0), "Mover", typeof(MeshRenderer));
        GameObject signs = Go("MapSignControl", map, default(Vector3), "MapSignControl");
        GameObject[] portSigns = new GameObject[Simulation._ports.Length];
        for (int i = 0; i < portSigns.Length; i++)
        {
            Vector2 p = Simulation._portsPosition[i];
            portSigns[i] = Go("PortSign" + i, signs, new Vector3(p.x * 0.05884f, 1, p.y * 0.05884f), null, typeof(TextMesh), typeof(MapSignFlashing));
        }
        signs.Add<MapSignControl>(c => c.portSigns = portSigns);
        GameObject wake = Go("BoatWake", null, default(Vector3), "Wake1");
        Go("WakeEmitter", wake, default(Vector3), null, typeof(ParticleEmitter));
        Go("@BOAT SELECTION", null, new Vector3(0, 0, 20), "SelectBoat");
        Go("Timer", null, default(Vector3), "Timer");
        Go("Radar", null, default(Vector3), "Radar", typeof(Radar));
        Go("Dive", null, default(Vector3), "Dive").Add<Dive>(d => d.oxygene = Texs("oxygene", 12));
        Go("ParkingZone", null, default(Vector3), "ParkingZone", typeof(MeshRenderer), typeof(ParkingZone)).Trigger(new Vector3(12, 6, 20));
        Go("Caustics", null, default(Vector3), "Caustics", typeof(MeshRenderer));
        GameObject swim = Go("SwimGroup", null, new Vector3(0, -4, 0), "SwimGroup", typeof(AudioSource), typeof(Swim));
        // The diver's body moves its sensors (a kinematic rigidbody); the floor sensor under it (Swim_groundtrigger).
        swim.Add<Rigidbody>(r => { r.isKinematic = true; r.useGravity = false; });
        Go("GroundSensor", swim, new Vector3(0, -1, 0), null, typeof(Swim_groundtrigger), typeof(TriggerContacts)).Trigger(0.5f);
        Type[] missions = { typeof(Mission0), typeof(Mission1), typeof(Mission2), typeof(Mission3) };
        for (int i = 0; i < 4; i++) Go("Mission" + i, null, default(Vector3), "Mission" + i, missions[i]);
        Go("CruiseShip", null, new Vector3(1500, 0, 1500), "CruiseShip", typeof(MeshRenderer));
        foreach (string s in new[] { "Sound-MoneyCount", "Sound-Collision", "Sound-Ding", "Sound-Click", "Sound-Zoom", "Sound-CrashLow",
            "Sound-CrashSoft", "Sound-CrashMedium", "Sound-CrashHard", "Music-Port", "Music-Chase", "Sound-Underwater" })
            Go(s, null, default(Vector3), null, typeof(AudioSource));
    }
}
