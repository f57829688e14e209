// The host's view of what the game scene shows only as art (the GUI record lists the HUD's needles without their
// angles): a "sea:" line when it changes, at most every two game seconds: the speed needle, heading, wind and
// apparent wind, the destination's distance and target needle (HUD_indicators), damage, the day, the weather; diving,
// the dive compass's bearing of the treasure (Dive); where the radar drew its blips. Bearings are the game's own
// angle_to_destination: degrees off the heading, + to starboard.
using System.Reflection;
using UnityEngine;

public class SeaProbe : MonoBehaviour
{
    string last = "";
    float next;

    void LateUpdate()
    {
        if (Simulation._boat == null || Time.time < next) return;
        Vector3 p = Simulation._boat.transform.position;
        string dest = Simulation._destination_port < 0 ? "none" : Simulation._destination_port + " at " + Simulation._distanceToDestination
            + Bearing(FindObjectOfType(typeof(HUD_indicators)));
        string[] weather = { "clear", "cloudy", "storm" };
        string now = string.Format("sea: speed needle {0:0} | heading {1:0} at ({2:0}, {3:0}) | wind {4} from {5} (apparent {6}) | port {7} | damage {8}/547 | day {9} {10} | {11}",
            Mathf.Round(HUD_indicators.current_speed_needle / 10) * 10, Mathf.Round(Simulation._boat.transform.eulerAngles.y / 5) * 5 % 360, p.x, p.z,
            Weather._wind_speed, Weather._wind_angle, Weather._apparent_wind, dest, Mathf.Min(Simulation._player_damage + 547, 547),
            Simulation._dayNum, TimeOfDay._TimeOfDay_Hour + "h", TimeOfDay._weather >= 0 && TimeOfDay._weather < 3 ? weather[TimeOfDay._weather] : "?");
        if (Simulation._mode_dive)
            now += " | diving, treasure" + Bearing(Simulation._dive.GetComponent<Dive>());
        now += RadarBlips();
        // Position alone moving is not news; the rest is.
        if (Strip(now) == Strip(last)) return;
        last = now;
        next = Time.time + 2f;
        Debug.Log(now);
    }

    /// <summary>" bearing -35": the needle's angle_to_destination (a private field) of the HUD or the dive compass.</summary>
    static string Bearing(Object needle)
    {
        object angle = needle.GetType().GetField("angle_to_destination", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(needle);
        return string.Format(" bearing {0:+0;-0;0}", angle);
    }

    /// <summary>" | radar blip3 +12 +30": where the radar (when on) drew each blip off its middle, in GUI pixels, + right
    /// and + ahead.</summary>
    static string RadarBlips()
    {
        string radar = "";
        Rect bg = default(Rect);
        foreach (var (name, at) in Host.DrawnTextures)
            if (name == "radarBG") { bg = at; radar = " | radar"; }
            else if (radar != "" && name.StartsWith("blip"))
                radar += string.Format(" {0} {1:+0;-0;0} {2:+0;-0;0}", name, (at.x + at.width / 2) - (bg.x + bg.width / 2), (bg.y + bg.height / 2) - (at.y + at.height / 2));
        return radar;
    }

    static string Strip(string s) { int a = s.IndexOf(" at ("), b = s.IndexOf(')', a + 1); return a < 0 ? s : s.Remove(a, b - a + 1); }
}
