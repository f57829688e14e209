// What the game menu's map needs in the game scene (called once from GameScene.BuildGame): the map world laid out
// where Map.cs and MapDrag.cs put it (the boat dot, the port signs and the property markers share one frame), the
// map camera over the boat dot with MapDrag, the boat icon (MapBoat), renderers on the port signs (MapSignFlashing
// colours them); and MenuProbe, which prints what nothing renders here: the map camera, the map's signs and
// markers, the tab states, teleports and the mission areas' missions (the developers' hotkeys).
using System.Text;
using UnityEngine;
using static SceneKit;

static class SceneMenu
{
    // Map.cs: a boat at world (x, z) puts the dot at (x * 0.05884 - 1255, -402, z * 0.05884 - 636.8).
    static readonly Vector3 MapOrigin = new Vector3(-1255, -403, -636.8f);

    public static void Build()
    {
        GameObject map = GameObject.Find("@Map"), mover = GameObject.Find("Map-Mover"), cam = GameObject.Find("CameraMap");
        map.transform.position = MapOrigin;
        mover.transform.position = MapOrigin + new Vector3(0, 1, 0);
        foreach (MapSignFlashing f in map.GetComponentsInChildren<MapSignFlashing>(true))
            if (f.renderer == null) f.gameObject.AddComponent<MeshRenderer>();
        Go("BoatIcon", mover, default(Vector3), null, typeof(MeshRenderer), typeof(MapBoat));
        cam.transform.parent = mover.transform;
        cam.transform.localPosition = new Vector3(0, 56, -1.5f);
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        cam.camera.fieldOfView = 50;
        cam.Add<MapDrag>();
        Go("MenuProbe", null, default(Vector3), null, typeof(MenuProbe));
    }
}

/// <summary>Prints (Debug.Log, "menu: ...") the menu's and hotkeys' unrendered state when it changes and settles.</summary>
public class MenuProbe : MonoBehaviour
{
    string printed = "", last = "";
    float printedAt, nextCheck;
    Vector3 boatAt;

    void LateUpdate()
    {
        if (Time.realtimeSinceStartup < nextCheck) return;
        nextCheck = Time.realtimeSinceStartup + 0.25f;
        GameObject boat = Simulation._boat;
        if (boat != null && (boat.transform.position - boatAt).magnitude > 50 && boatAt != Vector3.zero)
            Debug.Log("menu: boat moved to " + Round(boat.transform.position));
        if (boat != null) boatAt = boat.transform.position;
        string now = State();
        if (now != printed && (now == last || Time.realtimeSinceStartup - printedAt >= 1))
        {
            Debug.Log("menu: " + now);
            printed = now;
            printedAt = Time.realtimeSinceStartup;
        }
        last = now;
    }

    static string State()
    {
        var s = new StringBuilder();
        HUD_top top = Simulation.HUDTop_inst;
        if (top != null)
            s.Append("tabs " + top.map + top.forecast + top.rank + top.skipper_stat + top.sell + top.boat + top.treasure + top.expenses);
        GameObject map = Simulation._mapObjects, cam = Simulation._cameraMap;
        s.Append(map != null && map.activeSelf ? " | map on" : " | map off");
        if (cam != null && cam.activeInHierarchy)
            s.Append(" camera " + Round(cam.transform.position) + " fov " + cam.camera.fieldOfView.ToString("0"));
        if (Simulation.MapSignControl_inst != null && map != null && map.activeSelf)
            foreach (GameObject sign in Simulation.MapSignControl_inst.portSigns)
                if (sign.GetComponent<MapSignFlashing>().enabled) s.Append(" flashing " + sign.name);
        int markers = 0;
        foreach (MeshRenderer r in (MeshRenderer[])FindObjectsOfType(typeof(MeshRenderer)))
            if (r.name.StartsWith("PropertySign")) markers++;
        if (markers > 0) s.Append(" markers " + markers);
        if (Simulation._cameraStats != null) s.Append(Simulation._cameraStats.activeSelf ? " | stats camera on" : "");
        s.Append(" | dest " + Simulation._destination_port);
        foreach (MissionController m in (MissionController[])FindObjectsOfType(typeof(MissionController)))
            if (m.mission_id != -1) s.Append(" " + m.name + " mission " + m.mission_id);
        if (Simulation._mode_treasure) s.Append(" | treasure");
        if (Simulation._mode_dive) s.Append(" | diving");
        return s.ToString();
    }

    static string Round(Vector3 v) { return "(" + v.x.ToString("0") + ", " + v.y.ToString("0") + ", " + v.z.ToString("0") + ")"; }
}
