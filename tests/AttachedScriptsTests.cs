// Issue 11's jobs through the player: the scripts the host now attaches (the diver's floor sensor and the dive
// area's edge, the shallows, the map cursor, the yards' lights, the escort area's templates) do their part.
using System;
using UnityEngine;
using Xunit;

public class AttachedScriptsTests : IDisposable
{
    const string NewCareer = "mouse maleHero\ntype Skipper\nkey Return\nwait 5\nsend MenuGUI StartNewCareer\nwait 9\nclick bidSkipButton\nwait 2\n";
    const string Dive = NewCareer + "key 1\nwait 1\nclick bidAcceptButton\nwait 3\nenter TreasureSpot(Clone)\nwait 1\nclick b_Dive\nwait 2\n";

    public void Dispose()
    {
        Simulation._player_damage = -547;
        Swim.speed = 0;
        Swim_Bounds.bounds_reached = false;
        UnityEngine.Random.seed = Environment.TickCount;
    }

    [Fact]
    public void TheDiverStopsAtTheSeaFloor()
    {
        // Head down and swim: the sensor under the diver meets the floor's top (-10) and holds it there.
        PlayerRun.Run(Dive + "axis Vertical 1 40\nmouse 0 40\nwait 40\n");
        Assert.Equal(1, Swim_groundtrigger.triggered);
        Assert.InRange(Simulation._swimmer.transform.position.y, -10.5f, -9f);
    }

    [Fact]
    public void SwimmingPastTheDiveAreasEdgeShowsTheBoundsMessage()
    {
        // A seed whose treasure lies not within 3 m of where the diver goes down (a find there ends the dive).
        UnityEngine.Random.seed = 1;
        PlayerRun.Run(NewCareer + "key 1\nwait 1\nclick bidAcceptButton\nwait 3\n");
        // Sailed onto the spot (as a player steers there by the sea line), the boat stops and the diver goes down.
        GameObject spot = GameObject.FindWithTag("TreasureSpot");
        Simulation._boat.transform.position = spot.transform.position;
        spot.SendMessage("OnTriggerEnter", Simulation._boat.collider);
        Host.Click("b_Dive");
        Host.Run(3f);
        Assert.DoesNotContain("[label] " + StartGame.str_BoundsReached, Host.GuiLines);
        // Turned away from the treasure (found within 3 m, which ends the dive), level at 4 a second, the diver
        // passes 60 from the spot within 30 s.
        Vector3 at = Simulation._swimGroup.transform.position;
        Simulation._swimGroup.transform.rotation = Quaternion.LookRotation(new Vector3(at.x - Simulation._targetTreasure.x, 0, at.z - Simulation._targetTreasure.y));
        Host.PressMouse(0, 30f);
        Host.Run(30f);
        Assert.Contains("[label] " + StartGame.str_BoundsReached, Host.GuiLines);
    }

    [Fact]
    public void SailingIntoTheShallowsBesideTheReefScrapesTheHull()
    {
        string log = PlayerRun.Run(NewCareer + "axis Vertical 1 20\naxis Horizontal -1 2\nwait 20\n");
        Assert.DoesNotContain("Collided: Reef", log);
        // 3 every 10 frames while the hull is in them.
        Assert.Equal(0, (Simulation._player_damage + 547) % 3);
        Assert.InRange(Simulation._player_damage + 547, 60, 150);
        // Each scrape's shake of the camera dies down: none still runs once the hull is off them.
        Simulation._boat.transform.position += new Vector3(0, 0, 100);
        Host.Run(2f);
        var running = (System.Collections.Generic.List<Coroutine>)typeof(Host).GetField("coroutines", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
        Assert.DoesNotContain(running, c => c.owner is gj);
    }

    [Fact]
    public void TheMapTabDrawsTheDragPointerAndClosingItThePlainOne()
    {
        string[] o = PlayerRun.Run(NewCareer + "button Show Menu\nwait 2\ndrag 200 0 1\nbutton Show Menu\nwait 1\n").Split("> button Show Menu");
        Assert.Contains("[texture] cursorImageDrag\n", o[1]);
        Assert.Contains("[texture] cursorImagePoint\n", o[2]);
        Assert.DoesNotContain("cursorImageDrag", o[2]);
    }

    [Fact]
    public void ASunkBoatTowedToAYardAtNightLightsTheYard()
    {
        string prefs = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "attached-" + Guid.NewGuid(), "prefs");
        PlayerRun.Run(NewCareer + "key Escape\nclick " + StartGame.str_backToMenu + "\nclick " + StartGame.str_backToMenu + "\nwait 3\n", prefs);
        PlayerPrefs.SetInt("Hour", 19);
        PlayerPrefs.Save();
        string log = PlayerRun.Run("send MenuGUI StartOldGame\nwait 12\nkey 9\nwait 20\n", prefs);
        Assert.Matches(@"\(lights on: Shipyard\d/YardLights\)\n", log);
    }

    [Fact]
    public void TheEscortAreaSendsOutTwoBoatsAtItsSpawnPoints()
    {
        // A seed whose two escorts drew the same point first.
        string log = PlayerRun.Run(new PlayerRun.Steps(NewCareer, (Action)(() => UnityEngine.Random.seed = 3), "enter NPCArea1\nwait 2\n"));
        Assert.Matches(@"\(other boats: NPCArea1/NPCParent0/EscortBoat\d\(Clone\), NPCArea1/NPCParent1/EscortBoat\d\(Clone\)\)\n", log);
        Transform[] spawns = GameObject.Find("NPCArea1").GetComponent<NPCController>().spawnPoints;
        BoyancyNPC[] boats = (BoyancyNPC[])UnityEngine.Object.FindObjectsOfType(typeof(BoyancyNPC));
        Assert.All(boats, b => Assert.Contains(spawns, s => s.position == b.transform.position));
        Assert.NotEqual(boats[0].transform.position, boats[1].transform.position);
    }
}
