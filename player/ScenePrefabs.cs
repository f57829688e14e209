// What the game loads by name: a bundle for each boat of bundles/Types.txt (its prefab as main asset), the four
// area bundles, the zone bundles, and the Resources prefabs and pictures (the heroes, the tourists, the NPC
// boats, the pirates, the skippers' portraits, the property pictures, the zones' light maps).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using static SceneKit;

static class ScenePrefabs
{
    // Ratings (speed, control, luxury, cost: 1..5, BID_Boat's grades) and top speed of the boats of Types.txt.
    static readonly Dictionary<string, int[]> ratings = new Dictionary<string, int[]>
    {
        { "TOURISTBOAT", new[] { 1, 2, 1, 1 } }, { "POWERBOAT-1", new[] { 3, 3, 2, 2 } }, { "POWERBOAT-2", new[] { 4, 4, 3, 3 } },
        { "SAILBOAT-1", new[] { 2, 2, 3, 2 } }, { "SAILBOAT-2", new[] { 3, 3, 4, 4 } },
    };

    public static void Register()
    {
        string[] lines = File.ReadAllLines(new Uri(new Functions().GetBaseUrl() + "Types.txt").LocalPath);
        var types = new List<string>();
        for (int i = 0, k = 0; i < lines.Length; i++)
        {
            if (lines[i].Length == 0) continue;
            if (k % 3 == 0) types.Add(lines[i]);
            else if (k % 3 == 1) { string name = lines[i]; Host.RegisterBundle(name, () => Host.MakeBundle(Boat(name))); }
            k++;
        }
        foreach (string area in new[] { "MISSIONAREAS", "PIRATEAREAS", "SERVICEAREAS", "NPCAREAS" })
            Host.RegisterBundle(area, () => Host.MakeBundle(Go(area, null, default(Vector3), null, typeof(MeshRenderer))));
        for (int i = 0; i < 9; i++)
        {
            string zone = SceneWorld.ZoneName(i);
            Host.RegisterBundle(zone, () => Host.MakeBundle(new TerrainData { name = zone }));
            for (int s = 0; s < 2; s++)
            {
                Host.RegisterResource("Lightmaps/" + zone + "/LightmapFar-" + s, () => Tex("LightmapFar"));
                Host.RegisterResource("Lightmaps/" + zone + "/LightmapNear-" + s, () => Tex("LightmapNear"));
            }
        }
        Host.RegisterResource("hero/maleHero", () => Hero("maleHero"));
        Host.RegisterResource("hero/femaleHero", () => Hero("femaleHero"));
        foreach (string t in new[] { "NPCMan1A", "NPCMan1B", "NPCMan2A", "NPCMan2B", "NPCMan3A", "NPCMan3B", "NPCWoman1A", "NPCWoman1B",
            "NPCWoman2A", "NPCWoman2B", "NPCWoman3A", "NPCWoman3B", "NPCWoman3C" })
            Host.RegisterResource("Characters/" + t, () => Tourist(t));
        foreach (string b in new[] { "NPC4-Yacht", "NPC-TropicBoat1", "NPC-TropicBoat2", "NPC-TropicBoat3", "NPC-Sailboat1", "NPC-Sailboat2",
            "NPC-Sailboat3", "NPC1-Yacht", "NPC2-Yacht", "NPC3-Yacht", "NPC-Powerboat1", "NPC-Powerboat2", "NPC1-TouristBoat", "NPC2-TouristBoat" })
            Host.RegisterResource("NPCBoats/" + b, () => NpcBoatPrefab(b));
        for (int i = 0; i <= 10; i++) { string n = i.ToString(); Host.RegisterResource("skippers/" + n, () => Tex(n)); }
        for (int i = 0; i < 9; i++) { string n = "A" + i; Host.RegisterResource("skippers/" + n, () => Tex(n)); }
        for (int i = 1; i <= 8; i++) { string n = i.ToString(); Host.RegisterResource("properties/" + n, () => Tex(n)); }
        foreach (string t in types) Host.RegisterResource("properties/" + t, () => Tex(t));
    }

    /// <summary>An NPC boat prefab, loaded from Resources (it is made there once).</summary>
    public static GameObject NpcBoat(string name) { return (GameObject)Resources.Load("NPCBoats/" + name); }

    /// <summary>
    /// A player's boat as its bundle holds it: rigidbody, hull collider, drift force, BoatValues, MoveBoat,
    /// BobbingBoat, SelfRotate, Map (off until Simulation.SetBoatAsPlayer or BID_Boat's showcase switches them),
    /// for a sailboat (type 1) Sailboat and Navigate with the sails; and the children the scripts look up.
    /// </summary>
    static GameObject Boat(string name)
    {
        bool sail = name.StartsWith("SAILBOAT");
        int[] r = ratings.ContainsKey(name) ? ratings[name] : new[] { 2, 2, 2, 2 };
        GameObject boat = Go(name, null, default(Vector3), null, typeof(ConstantForce));
        boat.Add<Rigidbody>(rb => { rb.mass = 3000; rb.drag = 0.5f; });
        boat.Add<BoxCollider>(c => c.size = new Vector3(3, 3, 10));
        Transform wheel = Go("SteeringWheel", boat, new Vector3(0, 1.5f, 1), null, typeof(MeshRenderer)).transform;
        ParticleSystem wakeL = Go("WakeLeft", boat, new Vector3(-1.5f, 0, -5), null, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        ParticleSystem wakeR = Go("WakeRight", boat, new Vector3(1.5f, 0, -5), null, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
        Renderer hull = Go("Carina", boat, default(Vector3), null, typeof(MeshRenderer)).GetComponent<Renderer>();
        boat.Add<BoatValues>(v => { v.boatType = sail ? 1 : 0; v.boatValues = r; v.boat_velocity = 4 + r[0]; v.enabled = false; });
        boat.Add<MoveBoat>(m =>
        {
            m.b_MaxSpeed = sail ? 6 + 2 * r[0] : 8 + 2 * r[0]; m.b_AccelerationSpeed = 1.5f + 0.5f * r[1]; m.b_DeAccelerationSpeed = 3f;
            m.b_DragForce = 300f; m.engineForce = 1000f; m.volume = 6000; m.propellerTurningAngle = 3; m.b_motorFactor = 0.05f;
            m.heroAnimStand = "Stand"; m.heroAnimDrive = "Drive"; m.camFollowDistance = 14; m.camSkipperDistance = 4;
            m.b_centerOfMass = new Vector3(0, -1.5f, 0); m.steeringWheel = wheel; m.wakeLeft = wakeL; m.wakeRight = wakeR; m.waveFreq1 = 0.7f; m.enabled = false;
        });
        boat.Add<BobbingBoat>(b => { b.carina_medium = hull; b.enabled = false; });
        boat.Add<SelfRotate>(s => s.enabled = false);
        boat.Add<Map>(s => s.enabled = false);
        Go("HeroSpawn", boat, new Vector3(0, 1, -2));
        Go("BoatCameraSpawn", boat, new Vector3(0, 3, -3));
        Go("TouristSpawn", boat, new Vector3(-0.8f, 1, 1)).Add<TouristAnimation>(t => t.animId = "SitYacht1");
        Go("TouristSpawn", boat, new Vector3(0.8f, 1, 1)).Add<TouristAnimation>(t => t.animId = "SunBed1");
        Go("PointA", boat, new Vector3(-1.5f, 1, 0));
        Go("PointB", boat, new Vector3(1.5f, 1, 0));
        Go("Bow", boat, new Vector3(0, 0, 4.5f), "parking1").Add<SphereCollider>(c => c.isTrigger = true);
        Go("Stern", boat, new Vector3(0, 0, -4.5f), "parking2").Add<SphereCollider>(c => c.isTrigger = true);
        foreach (string a in new[] { "Audio - SeaSplash", "Audio - Motor", "Audio - InIrons", "Audio - SailsDown" })
            Go(a, boat, default(Vector3), null, typeof(AudioSource)).GetComponent<AudioSource>().loop = a != "Audio - SailsDown";
        if (!sail) return boat;
        Sails(boat, true);
        boat.Add<Sailboat>(s => s.enabled = false);
        // Speeds by point of sail for each trim (Navigate._adjust_sail 0..6: 0 is sails eased out, 6 hauled in).
        boat.Add<Navigate>(n =>
        {
            float k = 0.6f + 0.2f * r[0];
            n.sail_Closehauled = Speeds(k, 1, 2, 3, 4, 5, 5, 4);
            n.sail_Closereach = Speeds(k, 3, 4, 5, 6, 6, 5, 4);
            n.sail_Beamreach = Speeds(k, 5, 6, 7, 7, 6, 5, 4);
            n.sail_Broadreach = Speeds(k, 7, 7, 6, 5, 4, 3, 3);
            n.sail_Downwind = Speeds(k, 6, 6, 5, 4, 3, 3, 2);
            n.sail_Downwind_full = Speeds(k, 8, 7, 6, 5, 4, 3, 2);
            n.sail_inirons = 0.5f;
            n.enabled = false;
        });
        return boat;
    }

    static float[] Speeds(float k, params float[] s)
    {
        for (int i = 0; i < s.Length; i++) s[i] *= k;
        return s;
    }

    /// <summary>The sails: MainSail with BackSail, FrontSail (both morphed by SailsMorpher), and the furled sail covers.</summary>
    static void Sails(GameObject boat, bool morph)
    {
        GameObject main = Go("MainSail", boat, new Vector3(0, 6, 0), null, typeof(MeshRenderer));
        main.transform.localRotation = Quaternion.Euler(0, 270, 0);
        GameObject back = Go("BackSail", main, new Vector3(0, 0, -2), null, typeof(MeshRenderer));
        back.transform.localScale = new Vector3(1, 1, 1.803622f);
        GameObject front = Go("FrontSail", boat, new Vector3(0, 6, 2.5f), null, typeof(MeshRenderer));
        front.transform.localScale = new Vector3(1, 1, 0.013833f);
        if (morph)
        {
            back.Add<SailsMorpher>();
            front.Add<SailsMorpher>();
            Go("MazemenoBack", boat, new Vector3(0, 3, -1), null, typeof(MeshRenderer));
            Go("MazemenoFront", boat, new Vector3(0, 3, 3), null, typeof(MeshRenderer));
        }
    }

    /// <summary>The skipper: HeroAnimation's clips, HeroDiving (off) with the diving gear of HeroAccesories.</summary>
    static GameObject Hero(string name)
    {
        GameObject hero = Go(name, null, default(Vector3), null, typeof(SkinnedMeshRenderer), typeof(CapsuleCollider));
        Animation anim = hero.Add<Animation>();
        foreach (string clip in new[] { "Stand", "Drive", "Crash", "turnheadL", "turnheadR", "SwimForward", "SwimStands" })
            anim.AddClip(new AnimationClip { name = clip, length = 1f }, clip);
        GameObject[] gear = new GameObject[6];
        string[] gearNames = { "mask", "pedilo1", "pedilo2", "oxygene", "bubbles", "sunglasses" };
        for (int i = 0; i < gear.Length; i++) gear[i] = Go(gearNames[i], hero, new Vector3(0, 1.5f, 0), null, typeof(MeshRenderer));
        gear[4].AddComponent<ParticleSystem>();
        hero.Add<HeroAccesories>(h =>
        {
            h.mask = gear[0]; h.pedilo1 = gear[1]; h.pedilo2 = gear[2]; h.oxygene = gear[3]; h.bubbles = gear[4]; h.sunglasses = gear[5];
        });
        hero.Add<HeroAnimation>(h => h.enabled = false);
        hero.Add<HeroDiving>(h => h.enabled = false);
        return hero;
    }

    /// <summary>
    /// A tourist as PortSensor places it: the walking root (HumanPath, off), the "Tourist" figure with its
    /// animations, and the clickable label (tag "character": ClickMan, SelfRotateLabel, ScaleToCameraDistance).
    /// </summary>
    static GameObject Tourist(string name)
    {
        GameObject root = Go(name);
        root.Add<HumanPath>(h => h.enabled = false);
        GameObject figure = Go("Tourist", root, default(Vector3), null, typeof(SkinnedMeshRenderer));
        Animation anim = figure.Add<Animation>();
        foreach (string clip in new[] { "SitBench1", "SitBench2", "SunBed1", "SunBed2", "SitYacht1", "Stand1", "Stand2", "Stand3", "Stand4",
            "Walk1", "Walk2", "Dance1", "Dance2", "Dance3", "Dance4" })
            anim.AddClip(new AnimationClip { name = clip, length = 1f }, clip);
        GameObject label = Go("Label", root, new Vector3(0, 2.5f, 0), "character", typeof(MeshRenderer), typeof(BoxCollider));
        label.Add<ClickMan>(c => c.enabled = false);
        label.Add<SelfRotateLabel>(c => c.enabled = false);
        label.Add<ScaleToCameraDistance>(c => c.enabled = false);
        return root;
    }

    /// <summary>
    /// An NPC boat: rigidbody, BobbingBoat and BoyancyNPC (switched by PortSensor and NPCPath), the motor sound,
    /// the exhaust, the skipper's label, and sails for the sailboats.
    /// </summary>
    static GameObject NpcBoatPrefab(string name)
    {
        GameObject boat = Go(name, null, default(Vector3), null, typeof(AudioSource), typeof(BoxCollider));
        boat.layer = LayerMask.NameToLayer("NPC");
        boat.Add<Rigidbody>(rb => { rb.mass = 3000; rb.useGravity = false; });
        Renderer hull = Go("Carina", boat, default(Vector3), null, typeof(MeshRenderer)).GetComponent<Renderer>();
        boat.Add<BobbingBoat>(b => { b.carina_medium = hull; b.enabled = false; });
        boat.Add<BoyancyNPC>(b => b.enabled = false);
        Go("Exhaust", boat, new Vector3(0, 1, -5), null, typeof(ParticleEmitter));
        Go("Label", boat, new Vector3(0, 12, 0), null, typeof(MeshRenderer), typeof(LabelNPC));
        if (name.Contains("Sailboat")) Sails(boat, false);
        return boat;
    }
}
