// The missions and pirates of the game scene: what the four mission objects hold in the inspector (photo targets,
// the cruise ship's docks and the rope, survivors, liferings and the sinking boat, the storm and its tornado), the
// cruise ship, a pirate area on the open sea off the new career's start, the pirate area prefabs (Pirates/<area>:
// pirate boats with their guns, spawn points, the safe zone around the player's boat) and the host's stand-in for
// the physics those prefabs rely on. Art is blank placeholders.
using System.Collections.Generic;
using UnityEngine;
using static SceneKit;

static class SceneMissions
{
    static readonly string[] photoNames = { "Shark", "Salaxi", "Whale", "Dolphin", "Ancient Statue", "Tropic Bird", "Water Plane" };
    // Mission0's item classes: 1 on land, 2 in the air, 3 on the surface, 4 under water.
    static readonly int[] photoTypes = { 4, 4, 3, 4, 1, 2, 2 };

    /// <summary>Fills the mission objects and the cruise ship (built by GameScene) and adds the pirate pieces.</summary>
    public static void Build()
    {
        // The cruise ship lies at anchor a few hundred units off the new career's start, with three mooring docks
        // on its side (Mission1 lights one up), the propeller the radar tracks, its wake and its LOD meshes.
        // The camera's body, which the missions' aiming views make a trigger (as the photo and rescue views pass through things).
        GameObject.Find("MainCamera").Add<SphereCollider>(c => c.radius = 0.5f);
        GameObject ship = GameObject.Find("CruiseShip");
        ship.transform.position = new Vector3(-350, 0, 1390);
        ship.AddComponent<AudioSource>().loop = true;
        ship.Add<BoxCollider>(c => c.size = new Vector3(20, 20, 90));
        GameObject propeller = Go("Propeller", ship, new Vector3(0, -3, -45), "CruisePropeller", typeof(MeshRenderer));
        GameObject wake = Go("CruiseWake", ship, new Vector3(0, 0, -50), null, typeof(ParticleEmitter));
        GameObject lodMedium = Go("LOD-Medium", ship, default(Vector3), null, typeof(MeshRenderer));
        GameObject lodLow = Go("LOD-Low", ship, default(Vector3), null, typeof(MeshRenderer));
        ship.Add<CruisePath>(p => { p.propeller = propeller; p.wakeEmitter = wake; p._lod_medium = lodMedium; p._lod_low = lodLow; });
        GameObject[] docks = new GameObject[3];
        for (int i = 0; i < docks.Length; i++)
        {
            docks[i] = Go("CruiseDock" + i, ship, new Vector3(-11, 3, i * 30 - 30), "cruiseDock", typeof(MeshRenderer));
            docks[i].Add<BoxCollider>(c => c.size = new Vector3(2, 4, 6));
            docks[i].SetActive(false);
            docks[i].Add<CruiseDock>();
        }
        Mission<Mission1>(1).With(m => { m.dockPrefab = docks; m._ropePrefab = (GameObject)Resources.Load("scene/Rope"); });

        Mission<Mission0>(0).With(m =>
        {
            m.gameObject.AddComponent<AudioSource>();
            m.itemsPrefab = new GameObject[photoNames.Length];
            for (int i = 0; i < photoNames.Length; i++) m.itemsPrefab[i] = PhotoItem(photoNames[i], photoTypes[i]);
            m.itemsType = photoTypes;
            // The spawn tester is left out of raycasts, so it never blocks a later spawn's cast.
            GameObject tester = Go("SpawnTester").Trigger(10f);
            tester.layer = 2;
            tester.SetActive(false);
            m.testCollider = tester.transform;
        });

        Mission<Mission2>(2).With(m =>
        {
            // The survivor swims and cries for help (SwimmerAnimation, its cry the AudioSource's clip).
            m.survivorPrefab = new[] { Prefab("missions/Survivor", () =>
            {
                GameObject survivor = Go("Survivor", null, default(Vector3), null, typeof(SkinnedMeshRenderer), typeof(AudioSource));
                Animation anim = survivor.Add<Animation>();
                foreach (string clip in new[] { "swimsfree", "swimhelp", "swims" }) anim.AddClip(new AnimationClip { name = clip, length = 1f }, clip);
                survivor.Add<SwimmerAnimation>();
                return survivor;
            }).transform };
            m.lifering = Prefab("missions/Lifering", () =>
            {
                GameObject ring = Go("Lifering", null, default(Vector3), "Lifering", typeof(MeshRenderer), typeof(Boyancy));
                ring.Add<Rigidbody>(r => { r.mass = 1; r.drag = 1; r.isKinematic = true; });
                ring.Add<SphereCollider>(c => c.radius = 0.5f);
                return ring;
            });
            m.forceGuiTextures = Texs("force", 6);
            m.sinkinBoat = Prefab("missions/SinkingBoat", () =>
            {
                GameObject boat = Go("SinkingBoat", null, default(Vector3), null, typeof(AudioSource), typeof(Rigidbody));
                Renderer hull = Go("Carina", boat, default(Vector3), null, typeof(MeshRenderer)).GetComponent<Renderer>();
                Go("Bubbles", boat, default(Vector3), null, typeof(ParticleEmitter));
                boat.Add<BobbingBoat>(b => b.carina_medium = hull);
                return boat;
            });
            m.smoke = Prefab("missions/Smoke", () => Go("Smoke", null, default(Vector3), null, typeof(ParticleEmitter)));
        });

        // The storm: Mission3's object is the storm's area (the boat enters and leaves it), moved to the mission area.
        Mission<Mission3>(3).With(m =>
        {
            m.gameObject.Trigger(60f);
            m.tornadoPrefab = Prefab("missions/Tornado", () => Go("Tornado", null, default(Vector3), "Tornado", typeof(ParticleSystem), typeof(MeshRenderer)));
        });

        // A pirate area on the lane out of the new career's start: the boat, leaving port, is at its rim.
        Go("PirateArea3", null, new Vector3(-533, 0, 1790)).Trigger(250f).Add<PirateController>(c => c.PirateAreaPrefab = "PirateArea3");
        for (int i = 1; i <= 3; i++)
        {
            string area = "PirateArea" + i;
            Host.RegisterResource("Pirates/" + area, () => Pirates(area));
        }
    }

    /// <summary>Calls set on the component T of the mission object "Mission" + i.</summary>
    static T Mission<T>(int i) where T : Component { return GameObject.Find("Mission" + i).GetComponent<T>(); }
    static void With<T>(this T c, System.Action<T> set) { set(c); }

    /// <summary>A photo target: tagged SpawnPrefab (Mission0 retags it MissionItem on the Photo layer), with a body to aim at.</summary>
    static GameObject PhotoItem(string name, int type)
    {
        return Prefab("missions/" + name, () =>
        {
            GameObject item = Go(name, null, default(Vector3), "SpawnPrefab", typeof(MeshRenderer));
            item.Add<BoxCollider>(c => c.size = new Vector3(8, 6, 2));
            // Items on land settle with gravity (Mission0 switches it on).
            if (type == 1) item.Add<Rigidbody>(r => r.useGravity = false);
            return item;
        });
    }

    /// <summary>
    /// A pirate area prefab, instantiated at the origin by PirateController: its spawn points (world positions)
    /// lie around the area's trigger; two pirate boats (PirateDetails' actors) with a gun each and the point
    /// where their pirate stands; the safe zone that follows the player's boat and takes damage from pirates
    /// inside it, with its flood effect.
    /// </summary>
    static GameObject Pirates(string name)
    {
        Vector3 at = GameObject.Find(name).transform.position;
        GameObject root = Go(name);
        GameObject pirate = Prefab("missions/Pirate", () => Go("Pirate", null, default(Vector3), null, typeof(SkinnedMeshRenderer), typeof(Animation)));
        GameObject[] actors = new GameObject[2];
        for (int i = 0; i < actors.Length; i++)
        {
            actors[i] = Go("PirateBoat" + i, root, at, null, typeof(SteeringAgentComponent), typeof(MeshRenderer), typeof(PirateSteering));
            actors[i].layer = LayerMask.NameToLayer("PirateActor");
            actors[i].Add<Rigidbody>(r => r.useGravity = false);
            actors[i].Add<BoxCollider>(c => c.size = new Vector3(3, 3, 10));
            Go("SpawnPoint", actors[i], new Vector3(0, 1.5f, 2));
            Go("Gun", actors[i], new Vector3(0, 2, 3), null, typeof(AudioSource), typeof(PirateGun));
        }
        Transform[] spawns = new Transform[4];
        for (int i = 0; i < spawns.Length; i++)
        {
            float a = i * Mathf.PI / 2;
            spawns[i] = Go("PirateSpawn" + i, root, at + new Vector3(Mathf.Sin(a), 0, Mathf.Cos(a)) * 250f).transform;
        }
        root.Add<PirateDetails>(p => { p.Actors = actors; p.spawnPoints = spawns; p.pirateCharacter = pirate; });
        GameObject flood = Prefab("missions/FloodWater", () => Go("particle11-FloodWater", null, default(Vector3), null, typeof(ParticleSystem)));
        GameObject safe = Go("SafeZone", root, default(Vector3), null, typeof(SafeZone), typeof(TriggerContacts)).Trigger(20f);
        safe.GetComponent<SafeZone>().fxPrefab = flood;
        return root;
    }
}
