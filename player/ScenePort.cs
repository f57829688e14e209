// The port pieces of the game scene for the port jobs (docking, passengers, buying a boat, property auctions):
// the town titles of the property auction, the bollards ("kavos") where PortSensor.enableKavous looks for them,
// the anchor and bollard labels with their click sound, the tourists' names (the booking panel shows the clicked
// label's name), the host's contacts of the boat's bow and stern with the parking zone, and a lookout that prints
// what the skipper sees in port.
using System.Collections.Generic;
using UnityEngine;

public static class ScenePort
{
    // The people of the tourist prefabs (Simulation._touristPrefabs), by prefab.
    static readonly string[,] people =
    {
        { "NPCMan1A", "Nikos" }, { "NPCMan1B", "Yannis" }, { "NPCMan2A", "Petros" }, { "NPCMan2B", "Kostas" },
        { "NPCMan3A", "Dimitris" }, { "NPCMan3B", "Andreas" }, { "NPCWoman1A", "Maria" }, { "NPCWoman1B", "Eleni" },
        { "NPCWoman2A", "Sofia" }, { "NPCWoman2B", "Anna" }, { "NPCWoman3A", "Katerina" }, { "NPCWoman3B", "Ioanna" },
        { "NPCWoman3C", "Dora" },
    };

    /// <summary>The names the tourists' clickable labels carry (`mouse Maria` clicks her).</summary>
    public static IEnumerable<string> TouristNames()
    {
        for (int i = 0; i < people.GetLength(0); i++) yield return people[i, 1];
    }

    /// <summary>Called by the game scene's builder after the world (SceneWorld) is built.</summary>
    public static void Build()
    {
        for (int i = 0; i < people.GetLength(0); i++)
        {
            GameObject prefab = Resources.Load("Characters/" + people[i, 0]) as GameObject;
            Transform label = prefab != null ? prefab.transform.Find("Label") : null;
            if (label != null) label.gameObject.name = people[i, 1];
        }
        for (int i = 0; i < Simulation._portsPosition.Length; i++)
        {
            GameObject port = GameObject.Find("Port" + i);
            if (port == null) continue;
            // PortSensor.enableKavous switches the dock's direct children named "kavos..."; their labels
            // (LabelKavos) wake with them, so they stay on under a bollard that is off until the port is entered.
            Transform docking = port.transform.Find("DockingSensor");
            var kavos = new List<Transform>();
            if (docking != null) foreach (Transform c in docking) if (c.name.StartsWith("kavos")) kavos.Add(c);
            foreach (Transform k in kavos)
            {
                k.parent = port.transform;
                k.gameObject.SetActive(false);
                Transform kl = k.Find("Kavos-Label");
                if (kl == null) continue;
                if (kl.GetComponent<AudioSource>() == null) kl.gameObject.AddComponent<AudioSource>();
                kl.gameObject.SetActive(true);
            }
            Transform al = port.transform.Find("anchor/Anchor-Label");
            if (al != null && al.GetComponent<AudioSource>() == null) al.gameObject.AddComponent<AudioSource>();
        }
        // The town's reputation title of the property auction (six, as PortSensor's).
        BID_Property auction = Object.FindObjectOfType(typeof(BID_Property)) as BID_Property;
        if (auction != null && auction.rankTitles.Length == 0) auction.rankTitles = SceneKit.Texs("title", 6);
        GameObject zone = GameObject.FindWithTag("ParkingZone");
        if (zone != null) zone.AddComponent<ParkingContacts>();
        new GameObject("PortLookout").AddComponent<PortLookout>();
    }
}

/// <summary>
/// The host's contacts of the player's boat with the parking zone (the engine stand-in raises no trigger
/// contacts): while the boat is in the zone, its bow ("parking1") and stern ("parking2") stay in it, so the
/// zone gets OnTriggerStay for both every physics step. The boat is in the zone from the player's
/// `enter ParkingZone` to `exit ParkingZone`, or while a part's bounds overlap the zone's.
/// </summary>
public class ParkingContacts : MonoBehaviour
{
    bool entered;
    readonly HashSet<Collider> overlapping = new HashSet<Collider>();

    static bool IsHull(Collider c) { return c != null && Simulation._boat != null && c.gameObject == Simulation._boat; }
    void OnTriggerEnter(Collider c) { if (IsHull(c)) entered = true; }
    void OnTriggerExit(Collider c) { if (IsHull(c)) entered = false; }
    void OnDisable() { entered = false; overlapping.Clear(); }

    void FixedUpdate()
    {
        GameObject boat = Simulation._boat;
        if (boat == null || collider == null) return;
        foreach (string tag in new[] { "parking1", "parking2" })
            foreach (Collider part in boat.GetComponentsInChildren<Collider>())
            {
                if (part.gameObject.tag != tag) continue;
                bool over = collider.bounds.Intersects(part.bounds);
                if (over) overlapping.Add(part);
                else if (overlapping.Remove(part) && !entered) SendMessage("OnTriggerExit", part, SendMessageOptions.DontRequireReceiver);
                if (entered || over) SendMessage("OnTriggerStay", part, SendMessageOptions.DontRequireReceiver);
            }
    }
}

/// <summary>
/// What the skipper sees in port, printed when it changes (3D objects are not in the GUI print): the tourists'
/// clickable labels on the quay, the anchor and bollard labels to click (LabelAnchor, LabelKavos, by path),
/// the destination port's object and town, the lights of ports and yards that are on, and the NPC boats about (by path).
/// </summary>
public class PortLookout : MonoBehaviour
{
    readonly string[] seen = { "", "", "", "", "" };
    float next;

    void Update()
    {
        if (Time.time < next) return;
        next = Time.time + 0.5f;
        var names = new List<string>();
        foreach (GameObject g in GameObject.FindGameObjectsWithTag("character"))
            if (g.activeInHierarchy) names.Add(g.name);
        names.Sort();
        Print(0, "on the quay: ", string.Join(", ", names));
        var labels = new List<string>();
        foreach (MonoBehaviour b in FindObjectsOfType(typeof(MonoBehaviour)))
            if ((b is LabelAnchor || b is LabelKavos) && b.gameObject.activeInHierarchy) labels.Add(Path(b.transform));
        labels.Sort();
        Print(1, "labels: ", string.Join(", ", labels));
        int d = Simulation._destination_port;
        Print(2, "destination: ", d >= 0 && Simulation._ports != null && d < Simulation._ports.Length ? "Port" + d + " " + Simulation._ports[d] : "");
        var lit = new List<string>();
        foreach (Light l in FindObjectsOfType(typeof(Light)))
            if (l.transform.parent != null && l.gameObject.activeInHierarchy) lit.Add(Path(l.transform));
        lit.Sort();
        Print(3, "lights on: ", string.Join(", ", lit));
        var boats = new List<string>();
        foreach (BoyancyNPC b in FindObjectsOfType(typeof(BoyancyNPC))) boats.Add(Path(b.transform));
        boats.Sort();
        Print(4, "other boats: ", string.Join(", ", boats));
    }

    void Print(int i, string what, string now)
    {
        if (now == seen[i]) return;
        seen[i] = now;
        if (now.Length > 0) Debug.Log("(" + what + now + ")");
    }

    static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }
}
