// The world of the game scene: the 52 ports (sensors, labels, docks, tourist and boat spots), the zones that
// stream their terrain in (ZoneCheck) and their light maps, the mission, pirate, service (yards) and NPC areas,
// the NPC boat lanes, the fish, the seagulls and the bridge.
using System;
using UnityEngine;
using static SceneKit;

static class SceneWorld
{
    // Zones: a 3x3 grid over the play area (-2400..4400 on x and z), "Terrain_1".."Terrain_9", row by row.
    const int Grid = 3;
    const float ZoneSize = 6800f / Grid, ZoneMin = -2400f;

    public static string ZoneName(int i) { return "Terrain_" + (i + 1); }

    /// <summary>The zone scenes ZoneCheck loads additively: a root named after the zone with its terrain.</summary>
    public static void RegisterZones()
    {
        for (int i = 0; i < Grid * Grid; i++)
        {
            string name = ZoneName(i);
            Vector3 corner = new Vector3(ZoneMin + (i % Grid) * ZoneSize, -70, ZoneMin + (i / Grid) * ZoneSize);
            Host.RegisterScene(name, () =>
            {
                GameObject root = Go(name, null, corner);
                Terrain t = Go("Terrain", root, default(Vector3), null, typeof(Terrain), typeof(TerrainCollider)).GetComponent<Terrain>();
                t.terrainData = new TerrainData { size = new Vector3(ZoneSize, 60, ZoneSize) };
                // Shallows (gj: it reads the player's boat when enabled) beside the reef off the new career's start.
                if (name == ZoneName(3)) Go("Shallows", root, new Vector3(-455, -1, 1533) - corner, null, typeof(gj), typeof(TriggerContacts)).Trigger(new Vector3(20, 4, 20));
            });
        }
    }

    public static void Build()
    {
        Ports();
        Zones();
        Areas();
        Traffic();
        Wildlife();
    }

    /// <summary>
    /// Port i at Simulation._portsPosition[i]: the dock (root, with its music), PortSensor (the port trigger:
    /// the town label ParkingLabel with its name and reputation title, three moored boat spots, eight
    /// tourist spots spawn1..spawn5), the DockingSensor (the harbour trigger: port lights, dock camera), the
    /// anchor with its label, the bollards ("kavos") with theirs, and the lit windows (tag PortGlasses).
    /// </summary>
    static void Ports()
    {
        GameObject ropePrefab = Prefab("scene/Rope", () => Go("Rope", null, default(Vector3), "ropeLink", typeof(Rope2)));
        for (int i = 0; i < Simulation._portsPosition.Length; i++)
        {
            Vector2 p = Simulation._portsPosition[i];
            GameObject port = Go("Port" + i, null, new Vector3(p.x, 0, p.y), null, typeof(AudioSource));
            port.layer = LayerMask.NameToLayer("Kavos");
            GameObject label = Go("ParkingLabel", port, new Vector3(0, 26, 0), null, typeof(ParkingLabel), typeof(SelfRotateLabel), typeof(SelfPingPongLabel));
            Go("Town", label, default(Vector3), null, typeof(TextMesh), typeof(MeshRenderer));
            Go("PortReputation", label, new Vector3(0, -3, 0), null, typeof(MeshRenderer));
            GameObject sensor = Go("PortSensor", port, default(Vector3), null).Trigger(150f);
            GameObject boats = Go("BoatSpots", port, new Vector3(0, 0, -40));
            GameObject spots = Go("TouristSpots", port, new Vector3(0, 2, 30));
            Transform[] tourists = new Transform[8];
            for (int s = 0; s < tourists.Length; s++) tourists[s] = Go("spawn" + (s % 5 + 1), spots, new Vector3(s * 4, 0, 0)).transform;
            sensor.Add<PortSensor>(ps =>
            {
                ps.portNo = i; ps.parkingLabel = label; ps.rankTitles = Texs("title", 6); ps.spotsPrefabs = tourists;
                ps.Props = Points(boats, 3, "BoatSpot", 15f, typeof(MeshRenderer));
            });
            GameObject docking = Go("DockingSensor", port, new Vector3(0, 0, -20), null, typeof(AudioSource)).Trigger(new Vector3(60, 20, 60));
            GameObject lights = Go("PortLights", docking, new Vector3(0, 8, 0), null, typeof(Light));
            GameObject camPos = Go("CamPosition", docking, new Vector3(0, 25, -40), null, typeof(AudioSource));
            docking.Add<DockingSensor>(d => { d.PortLights = lights; d.CamPosition = camPos; });
            GameObject anchor = Go("anchor", port, new Vector3(0, 0, -15));
            GameObject anchorLabel = Go("Anchor-Label", anchor, default(Vector3), null, typeof(LabelAnchor));
            anchorLabel.GetComponent<LabelAnchor>()._anchor = anchor.transform;
            anchorLabel.GetComponent<LabelAnchor>()._ropePrefab = ropePrefab;
            anchorLabel.SetActive(false);
            anchor.Add<AnchorScript>(a => a.myLabel = anchorLabel);
            for (int k = 0; k < 4; k++)
            {
                GameObject kavos = Go("kavos" + k, docking, new Vector3(k * 5 - 7.5f, 1, 10), null, typeof(MeshRenderer));
                GameObject kl = Go("Kavos-Label", kavos, default(Vector3), null, typeof(LabelKavos));
                kl.GetComponent<LabelKavos>()._ropePrefab = ropePrefab;
                kl.SetActive(false);
            }
            GameObject glasses = Go("PortGlasses", port, new Vector3(0, 5, 40), "PortGlasses");
            Points(glasses, 2, "Window", 3f, typeof(MeshRenderer));
        }
    }

    /// <summary>The zone triggers (ZoneCheck, named "Zone_n" for the zone "Terrain_n" they load) and Lightmapping.</summary>
    static void Zones()
    {
        Transform[] spawners = new Transform[Grid * Grid];
        for (int i = 0; i < spawners.Length; i++)
        {
            int col = i % Grid, row = i / Grid;
            Vector3 centre = new Vector3(ZoneMin + (col + 0.5f) * ZoneSize, 0, ZoneMin + (row + 0.5f) * ZoneSize);
            GameObject z = Go("Zone_" + (i + 1), null, centre).Trigger(new Vector3(ZoneSize, 400, ZoneSize));
            z.layer = LayerMask.NameToLayer("Kavos");
            z.Add<ZoneCheck>(c =>
            {
                c.levelName = ZoneName(i);
                c.terrainLeftStr = col > 0 ? ZoneName(i - 1) : "";
                c.terrainRightStr = col < Grid - 1 ? ZoneName(i + 1) : "";
                c.terrainBottomStr = row > 0 ? ZoneName(i - Grid) : "";
                c.terrainTopStr = row < Grid - 1 ? ZoneName(i + Grid) : "";
            });
            spawners[i] = z.transform;
        }
        Go("Lightmapping").Add<Lightmapping>(l => l.spawners = spawners);
        LightmapSettings.lightmaps = new[] { new LightmapData(), new LightmapData() };
    }

    /// <summary>
    /// The areas the four area bundles go with: mission areas (MissionController), pirate areas
    /// (PirateController, with their pirate prefab), the yards that a sunk boat is towed to
    /// (PortServiceAreaController, each with a lit PortServiceAreaSensor), and an NPC escort area (NPCController).
    /// </summary>
    static void Areas()
    {
        int[] missionPorts = { 5, 18, 30, 45 };
        for (int i = 0; i < missionPorts.Length; i++)
            Go("MissionArea" + (i + 1), null, Near(missionPorts[i], 400)).Trigger(200f).Add<MissionController>(c => c.mission_id = -1);
        int[] piratePorts = { 12, 37 };
        for (int i = 0; i < piratePorts.Length; i++)
            Go("PirateArea" + (i + 1), null, Near(piratePorts[i], 500)).Trigger(250f).Add<PirateController>(c => c.PirateAreaPrefab = "PirateArea" + (i + 1));
        int[] yardPorts = { 0, 10, 20, 25, 35, 45 };
        Transform[] yards = new Transform[yardPorts.Length];
        for (int i = 0; i < yards.Length; i++)
        {
            GameObject yard = Go("Shipyard" + i, null, Near(yardPorts[i], 60), null, typeof(TriggerContacts)).Trigger(80f);
            GameObject glasses = Go("YardGlasses", yard, new Vector3(0, 5, 20));
            Points(glasses, 2, "Window", 3f, typeof(MeshRenderer));
            GameObject lights = Go("YardLights", yard, new Vector3(0, 8, 0), null, typeof(Light));
            yard.Add<PortServiceAreaSensor>(s => { s.PortLights = lights; s.PortGlasses = glasses.transform; });
            yards[i] = Go("YardSpawn", yard, new Vector3(0, 0, -30)).transform;
        }
        Go("PortServiceAreas").Add<PortServiceAreaController>(c => c.shippyard_spawn = yards);

        GameObject area = Go("NPCArea1", null, Near(40, 300)).Trigger(200f);
        GameObject manager = Go("PathManager", area, default(Vector3), null, typeof(PathManagerComponent));
        GameObject[] parents = { Go("NPCParent0", area), Go("NPCParent1", area) };
        GameObject[] npcs = new GameObject[3];
        // The escort boats' templates are prefabs (not in the area, which switches its children on): inactive.
        for (int i = 0; i < npcs.Length; i++)
        {
            string model = Simulation._npcPrefabs[i * 4], name = "EscortBoat" + i;
            npcs[i] = Prefab("scene/" + name, () =>
            {
                GameObject boat = (GameObject)UnityEngine.Object.Instantiate(ScenePrefabs.NpcBoat(model));
                boat.name = name;
                boat.AddComponent<SteeringAgentComponent>();
                boat.SetActive(false);
                return boat;
            });
        }
        area.Add<NPCController>(c =>
        {
            c.pathManager = manager.GetComponent<PathManagerComponent>();
            c.myTerrainComponent = area.AddComponent<PathTerrainComponent>();
            c.NPCParents = parents; c.NPCs = npcs;
            c.spawnPoints = Points(area, 4, "NPCSpawn", 60f);
        });
    }

    /// <summary>A point at distance d from port i, toward the open sea (away from the map's middle).</summary>
    static Vector3 Near(int port, float d)
    {
        Vector2 p = Simulation._portsPosition[port];
        Vector2 away = (p - new Vector2(1000, 1000)).normalized;
        return new Vector3(p.x + away.x * d, 0, p.y + away.y * d);
    }

    /// <summary>
    /// NPC boat lanes (NPCPath): a trigger of 400 around the lane's head, which spawns a boat when the player's
    /// boat comes within reach at 380 or more, and carries it along the waypoints, port to port.
    /// </summary>
    static void Traffic()
    {
        int[][] lanes = { new[] { 27, 26, 24, 25 }, new[] { 49, 50, 44, 42 }, new[] { 18, 19, 20, 21 }, new[] { 35, 36, 40, 39 } };
        for (int i = 0; i < lanes.Length; i++)
        {
            GameObject holder = Go("NPCLane" + i);
            Transform[] points = new Transform[lanes[i].Length];
            for (int k = 0; k < points.Length; k++) points[k] = Go("Waypoint" + k, holder, Near(lanes[i][k], 150)).transform;
            Go("NPCPath" + i, null, points[0].position).Trigger(400f).Add<NPCPath>(n =>
            {
                n.waypoints = points; n.loop = true; n.speed = 6f; n.waypointRadius = 10f;
            });
        }
    }

    /// <summary>A school prefab: one body swimming its waypoints round (FishPath).</summary>
    static GameObject School(string name, string body, float radius)
    {
        return Prefab("scene/" + name, () =>
        {
            GameObject school = Go(name);
            GameObject f = Go(body, school, default(Vector3), null, typeof(MeshRenderer));
            Transform[] wp = Points(school, 3, name + "Waypoint", radius);
            f.Add<FishPath>(p => { p.waypoints = wp; p.loop = true; p.fish_renderer = f.GetComponent<MeshRenderer>(); });
            return school;
        });
    }

    /// <summary>Fish (RandomFish and its fish with FishPath), seagulls and the lifting bridge.</summary>
    static void Wildlife()
    {
        GameObject fish = School("Fish", "Tuna", 20f), dolphin = School("Dolphin", "DolphinBody", 30f);
        Go("RandomFish").Add<RandomFish>(r => r.fishPrefab = new[] { fish.transform, dolphin.transform });
        GameObject gulls = Prefab("scene/Seagulls", () =>
        {
            GameObject g = Go("Seagulls", null, default(Vector3), null, typeof(Animation));
            Points(g, 3, "Seagull", 4f, typeof(MeshRenderer));
            return g;
        });
        Go("Seagulls").Add<Seagulls>(s => s.seagullsPrefab = new[] { gulls.transform });
        Vector2 b = (Simulation._portsPosition[25] + Simulation._portsPosition[26]) * 0.5f;
        GameObject bridge = Go("Bridge", null, new Vector3(b.x, 0, b.y)).Trigger(new Vector3(60, 40, 120));
        Transform left = Go("BridgeLeft", bridge, new Vector3(-15, 8, 0), null, typeof(MeshRenderer)).transform;
        Transform right = Go("BridgeRight", bridge, new Vector3(15, 8, 0), null, typeof(MeshRenderer)).transform;
        bridge.Add<AnimatedBridge>(a => { a.bridgeLeft = left; a.bridgeRight = right; });
    }
}
