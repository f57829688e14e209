using System.IO;
using UnityEngine;

/// <summary>Runs a player script in-process on a fresh engine and returns everything the player printed.</summary>
public static class PlayerRun
{
    /// <summary>prefsPath null: a fresh, empty prefs file of this run (pass the same path to two runs to keep saved settings).</summary>
    public static string Run(string script, string prefsPath = null)
    {
        Host.Reset();
        string temp = prefsPath == null ? Path.Combine(Path.GetTempPath(), "boatgame-test-" + Path.GetRandomFileName()) : null;
        var output = new StringWriter();
        try { Program.Run(new StringReader(script ?? ""), output, prefsPath ?? Path.Combine(temp, "prefs")); }
        finally { if (temp != null && Directory.Exists(temp)) Directory.Delete(temp, true); }
        return output.ToString();
    }
}
