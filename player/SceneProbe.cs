// The host's view of what the game scene shows only as art (the GUI record lists the HUD's needles without their
// angles): a "sea:" line when it changes, at most every two game seconds: the speed needle, heading, wind and
// apparent wind, the bearing and distance of the destination, damage, the day, the weather.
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
        // Position alone moving is not news; the rest is.
        if (Strip(now) == Strip(last)) return;
        last = now;
        next = Time.time + 2f;
        Debug.Log(now);
    }

    static string Strip(string s) { int a = s.IndexOf(" at ("), b = s.IndexOf(')', a + 1); return a < 0 ? s : s.Remove(a, b - a + 1); }
}
