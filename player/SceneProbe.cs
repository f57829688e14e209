// The host's view of what the game scene shows only as art (the GUI record lists the HUD's needles without their
// angles): a "sea:" line when it changes, at most every two game seconds: the speed needle, heading, wind and
// apparent wind, the bearing and distance of the destination, damage, the day, the weather; on a treasure hunt the
// distance and bearing (degrees off the heading, + to starboard) of the spot from the boat, and diving, of the
// treasure (_targetTreasure as x, z) from the diver.
using UnityEngine;

public class SeaProbe : MonoBehaviour
{
    string last = "";
    float next;

    void LateUpdate()
    {
        if (Simulation._boat == null || Time.time < next) return;
        Vector3 p = Simulation._boat.transform.position;
        string dest = Simulation._destination_port < 0 ? "none" : Simulation._destination_port + " at " + Simulation._distanceToDestination;
        string[] weather = { "clear", "cloudy", "storm" };
        string now = string.Format("sea: speed needle {0:0} | heading {1:0} at ({2:0}, {3:0}) | wind {4} from {5} (apparent {6}) | port {7} | damage {8}/547 | day {9} {10} | {11}",
            Mathf.Round(HUD_indicators.current_speed_needle / 10) * 10, Mathf.Round(Simulation._boat.transform.eulerAngles.y / 5) * 5 % 360, p.x, p.z,
            Weather._wind_speed, Weather._wind_angle, Weather._apparent_wind, dest, Mathf.Min(Simulation._player_damage + 547, 547),
            Simulation._dayNum, TimeOfDay._TimeOfDay_Hour + "h", TimeOfDay._weather >= 0 && TimeOfDay._weather < 3 ? weather[TimeOfDay._weather] : "?");
        GameObject spot = Simulation._mode_treasure && !Simulation._mode_dive ? GameObject.FindWithTag("TreasureSpot") : null;
        if (spot != null)
            now += " | spot " + Off(Simulation._boat.transform, new Vector2(spot.transform.position.x, spot.transform.position.z));
        if (Simulation._mode_dive && Simulation._swimGroup != null)
            now += " | diving, treasure " + Off(Simulation._swimGroup.transform, Simulation._targetTreasure);
        // Position alone moving is not news; the rest is.
        if (Strip(now) == Strip(last)) return;
        last = now;
        next = Time.time + 2f;
        Debug.Log(now);
    }

    /// <summary>"412 bearing -35": how far the target is from t and how many degrees off t's heading.</summary>
    static string Off(Transform t, Vector2 target)
    {
        Vector2 d = target - new Vector2(t.position.x, t.position.z);
        float off = ((Mathf.Atan2(d.x, d.y) * Mathf.Rad2Deg - t.eulerAngles.y) % 360 + 540) % 360 - 180;
        return string.Format("{0:0} bearing {1:+0;-0;0}", d.magnitude, off);
    }

    static string Strip(string s) { int a = s.IndexOf(" at ("), b = s.IndexOf(')', a + 1); return a < 0 ? s : s.Remove(a, b - a + 1); }
}
