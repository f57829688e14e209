using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>Runs a player script in-process on a fresh engine and returns everything the player printed.</summary>
public static class PlayerRun
{
    /// <summary>prefsPath null: a fresh, empty prefs file of this run (pass the same path to two runs to keep saved settings).
    /// backFromGame: the menu as the game's "back to menu" leaves it (StartGame._backFromGame), else as a new process starts.</summary>
    public static string Run(string script, string prefsPath = null, bool backFromGame = false)
    {
        return Run(new StringReader(script ?? ""), prefsPath, backFromGame);
    }

    /// <summary>The same with the commands read from script, e.g. Steps.</summary>
    public static string Run(TextReader script, string prefsPath = null, bool backFromGame = false)
    {
        Host.Reset();
        FreshStatics();
        StartGame._backFromGame = backFromGame;
        string temp = prefsPath == null ? Path.Combine(Path.GetTempPath(), "boatgame-test-" + Path.GetRandomFileName()) : null;
        var output = new StringWriter();
        try { Program.Run(script, output, prefsPath ?? Path.Combine(temp, "prefs")); }
        finally { if (temp != null && Directory.Exists(temp)) Directory.Delete(temp, true); }
        return output.ToString();
    }

    /// <summary>Player commands (strings, one a line) and checks (Actions) run when the player reaches them.</summary>
    public class Steps : TextReader
    {
        readonly Queue<object> q = new Queue<object>();
        public Steps(params object[] steps)
        {
            foreach (object s in steps)
                if (s is string t) foreach (string l in t.Split('\n')) q.Enqueue(l); else q.Enqueue(s);
        }
        public override string ReadLine()
        {
            while (q.Count > 0) { object s = q.Dequeue(); if (s is Action a) a(); else return (string)s; }
            return null;
        }
    }

    /// <summary>The game's statics that outlive a run in this process but that a new process of the player starts fresh
    /// with, and that no scene sets before it reads them: TimeOfDay.Start loads the saved forecast into lists left by an
    /// earlier run (or test) instead of drawing a new one; the earnings of a booked trip.</summary>
    public static void FreshStatics()
    {
        StartGame._backFromGame = false;
        TimeOfDay._weatherForecastAngle = TimeOfDay._weatherForecastSpeed = null;
        Simulation._bid_earnings = 0;
    }
}
