// The start: registers the game's scenes, loads the first one, runs frames and plays the player's typed commands
// (one a line on stdin), printing the log as it comes and the GUI whenever what is drawn changes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>The player boat's collider for `enter`/`exit`; scene code may set it. Default: the collider of the object tagged "Player".</summary>
    public static Func<Collider> PlayerCollider = DefaultPlayerCollider;
    /// <summary>
    /// Gives null when nothing is tagged "Player"; the `enter` and `exit` commands then fail with
    /// an error rather than sending a trigger message.
    /// </summary>
    static Collider DefaultPlayerCollider()
    {
        GameObject g = GameObject.FindWithTag("Player");
        return g != null ? g.collider : null;
    }

    /// <summary>
    /// The same text is printed by `--help` on the command line and by the `help` command.
    /// </summary>
    public const string Help =
        "commands, one a line (# comments and blank lines skipped):\n" +
        "  wait <seconds>                 run frames for that much game time\n" +
        "  click <button text or style>   the next button with that text (or style, when it has no text) is pressed; name#2 = the second\n" +
        "  type <text>                    the focused (or first) text field gets the text\n" +
        "  key <KeyCode> [seconds]        hold a key (default 0.1 s); `key Return` also sends a KeyDown to OnGUI\n" +
        "  button <input name> [seconds]  hold a named input button, e.g. `button Camera Orbit`\n" +
        "  axis <name> <value> [seconds]  set an input axis, e.g. `axis Horizontal -1 2`\n" +
        "  mouse <object>                 click a 3D or GUITexture object (OnMouseDown, OnMouseUp)\n" +
        "  mouse <0|1|2> [seconds]        hold a mouse button\n" +
        "  drag <dx> <dy> [seconds]       hold the left mouse button while the pointer moves (default 0.1 s)\n" +
        "  send <object> <method>         GameObject.Find(object).SendMessage(method)\n" +
        "  enter|exit <object>            the player's boat enters or leaves that trigger\n" +
        "  quit";

    static int Main(string[] args)
    {
        string prefs = null;
        for (int i = 0; i < args.Length; i++)
        {
            // A `--prefs` with no value after it falls through to the last branch: with args
            // ["--prefs"], i + 1 < 1 is false, so it prints "unknown argument --prefs" and exits
            // with 2.
            if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
            else if (args[i] == "--help" || args[i] == "-h") { Console.WriteLine("dotnet run --project player [-- --prefs <file>]\n" + Help); return 0; }
            else { Console.Error.WriteLine("unknown argument " + args[i]); return 2; }
        }
        Run(Console.In, Console.Out, prefs);
        return 0;
    }

    /// <summary>Plays the commands of input against the game, printing to output; prefsPath (if given) is where PlayerPrefs are kept.</summary>
    public static void Run(TextReader input, TextWriter output, string prefsPath)
    {
        // Host.Log is pointed at this run's writer and put back in the finally block, so it is
        // restored after the run even when the run throws.
        TextWriter oldLog = Host.Log;
        Host.Log = output;
        try { new Repl(output).Run(input, prefsPath); }
        finally { output.Flush(); Host.Log = oldLog; }
    }
}

/// <summary>Reads the commands and runs the frames between them.</summary>
class Repl
{
    const float Tap = 0.1f;          // default hold of key, button, axis, mouse
    const double PrintEvery = 1.0;   // a changing GUI is printed at most once a game second while frames run
    readonly TextWriter output;
    /// <summary>
    /// The GUI lines last printed; PrintGui compares the current lines against this copy.
    /// </summary>
    List<string> printed = new List<string>();
    /// <summary>
    /// Negative infinity makes the first throttled check pass, whatever the game time is.
    /// </summary>
    double printedAt = double.NegativeInfinity;

    public Repl(TextWriter output) { this.output = output; }

    public void Run(TextReader input, string prefsPath)
    {
        // The prefs path is set before any scene is registered or loaded.
        if (prefsPath != null) Host.PrefsPath = prefsPath;
        GameScenes.RegisterAll();
        // Scene 0 is the first one registered; with none registered the run ends before any input
        // is read.
        if (Host.SceneCount == 0) { output.WriteLine("error: no scene registered"); return; }
        Host.LoadScene(Host.SceneName(0));
        // One frame runs before the first forced print, so the first scene has had a frame in
        // which to draw its GUI.
        Frames(1);
        PrintGui(true);
        string line;
        // Input stops being read at end of input or once Host.QuitRequested is set, so lines after
        // a quit are never played.
        while (!Host.QuitRequested && (line = input.ReadLine()) != null)
        {
            line = line.Trim();
            // Skipped lines are not echoed and run no frames.
            if (line.Length == 0 || line.StartsWith("#")) continue;
            output.WriteLine("> " + line);
            // A failing command only prints its message; the loop goes on with the next line, and
            // any frames the command already ran stay run.
            try { Do(line); }
            catch (Exception e) { output.WriteLine("error: " + e.Message); }
            // Forced, so the throttle is skipped, but an unchanged GUI is still not printed again.
            PrintGui(true);
        }
        if (Host.QuitRequested) output.WriteLine("(quit)");
    }

    void Do(string line)
    {
        // The first word, lower-cased, is the command; the rest, trimmed, is arg. For "Click
        // Start Game", cmd is "click", arg is "Start Game" and words are ["Start", "Game"].
        int sp = line.IndexOf(' ');
        string cmd = (sp < 0 ? line : line.Substring(0, sp)).ToLowerInvariant();
        string arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
        List<string> words = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        switch (cmd)
        {
            case "wait":
                if (!TryNum(arg, out float secs) || secs < 0) throw new ArgumentException("wait <seconds>");
                // Frame count is ceil(secs / FrameTime - 0.001), at least 1. With a frame time of
                // 0.02, `wait 1` gives 50 frames even if the division rounds to 50.0000001; `wait
                // 0` still runs 1 frame.
                Frames(Math.Max(1, (int)Math.Ceiling(secs / Host.FrameTime - 1e-3)));
                break;
            case "click":
            case "type":
                // `type` takes the raw text after the first space, untrimmed, so leading and
                // trailing spaces are typed; a bare `type` types the empty string.
                if (cmd == "click") { Need(arg, "click <button text or style>"); Host.Click(arg); }
                else Host.Type(sp < 0 ? "" : line.Substring(sp + 1));
                // Frames until a button / text field takes it (or it is dropped).
                for (int i = 0; i < 10 && !Host.QuitRequested; i++) { Frames(1); if (!GuiFrame.Pending) break; }
                break;
            case "key":
            {
                // A trailing number counts as seconds only if words remain: `key Space 2` holds
                // Space for 2 s, while `key 5` holds the key named "5" for the tap. Only one frame
                // runs here, so the rest of a longer hold passes only in frames run by later
                // commands.
                float s = Duration(words);
                string name = string.Join(" ", words);
                if (!InputState.TryParseKey(name, out KeyCode k)) throw new ArgumentException("unknown key '" + name + "'");
                Host.HoldKey(k, s);
                Frames(1);
                break;
            }
            case "button":
            {
                float s = Duration(words);
                // A name may hold spaces, but a trailing number is always taken as seconds:
                // `button Fire 1` holds "Fire" for 1 s.
                Need(string.Join(" ", words), "button <input name> [seconds]");
                Host.HoldButton(string.Join(" ", words), s);
                Frames(1);
                break;
            }
            case "axis":
            {
                float s = Tap;
                // Seconds are taken only when there are at least 3 words and the last two are both
                // numbers: `axis Horizontal -1 2` gives name "Horizontal", value -1 for 2 s; `axis
                // Horizontal -1` keeps the tap.
                if (words.Count >= 3 && TryNum(words[words.Count - 1], out float a) && TryNum(words[words.Count - 2], out _))
                { s = a; words.RemoveAt(words.Count - 1); }
                if (words.Count < 2 || !TryNum(words[words.Count - 1], out float v)) throw new ArgumentException("axis <name> <value> [seconds]");
                words.RemoveAt(words.Count - 1);
                Host.SetAxis(string.Join(" ", words), v, s);
                Frames(1);
                break;
            }
            case "mouse":
            {
                Need(arg, "mouse <object> | mouse <0|1|2> [seconds]");
                // An object with that exact name wins; otherwise up to two words whose first is an
                // integer 0 to 6 press that mouse button, e.g. `mouse 1 3` holds button 1 for 3 s.
                if (GameObject.Find(arg) == null && words.Count <= 2 && int.TryParse(words[0], out int b) && b >= 0 && b <= 6)
                {
                    // Duration takes the seconds off the end of ["0", "4"]; with ["0"] alone it is the tap.
                    Host.PressMouse(b, Duration(words));
                    Frames(1);
                    break;
                }
                // Anything else is the whole arg as an object name; Find throws when no such
                // object exists.
                GameObject g = Find(arg);
                // OnMouseDown, then one frame, then OnMouseUp and OnMouseUpAsButton, then another
                // frame, so scripts see the press and the release in separate frames.
                g.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
                Frames(1);
                if (g != null) { g.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver); g.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver); }
                Frames(1);
                break;
            }
            case "drag":
            {
                // The left mouse button held while the pointer moves by (dx, dy) screen pixels.
                float s = words.Count == 3 ? Duration(words) : Tap;
                if (words.Count != 2 || !TryNum(words[0], out float dx) || !TryNum(words[1], out float dy)) throw new ArgumentException("drag <dx> <dy> [seconds]");
                // The drag lasts n whole frames and the press is held for exactly that time. With
                // a frame time of 0.02, `drag 100 0` (0.1 s) gives n = 5, moving the pointer 20 px
                // after each frame.
                int n = Math.Max(1, (int)Math.Ceiling(s / Host.FrameTime));
                Host.PressMouse(0, n * Host.FrameTime);
                // Each frame runs before its move, so the first frame sees the start position; the
                // extra frame after the loop sees the final position.
                for (int i = 0; i < n; i++) { Frames(1); Host.MousePosition += new Vector3(dx / n, dy / n, 0); }
                Frames(1);
                break;
            }
            case "send":
            {
                if (words.Count < 2) throw new ArgumentException("send <object> <method>");
                string method = words[words.Count - 1];
                // The last word is the method and everything before it is the object, so `send
                // Main Camera Reset` calls Reset on "Main Camera".
                Find(arg.Substring(0, arg.Length - method.Length).Trim()).SendMessage(method);
                Frames(1);
                break;
            }
            case "enter":
            case "exit":
            {
                Need(arg, cmd + " <object>");
                GameObject g = Find(arg);
                // The ?. tolerates PlayerCollider being set to null; either a null delegate or a
                // null collider ends in the exception below.
                Collider boat = Program.PlayerCollider?.Invoke();
                if (boat == null) throw new InvalidOperationException("no player boat collider (nothing tagged \"Player\")");
                // Only the named object gets the message, with the boat's collider as its
                // argument; nothing is sent to the boat.
                g.SendMessage(cmd == "enter" ? "OnTriggerEnter" : "OnTriggerExit", boat, SendMessageOptions.DontRequireReceiver);
                Frames(1);
                break;
            }
            case "quit":
                Application.Quit();
                break;
            case "help":
                output.WriteLine(Program.Help);
                break;
            default:
                throw new ArgumentException("unknown command '" + cmd + "' (try help)");
        }
    }

    /// <summary>
    /// Throws instead of returning null, so each command fails with a readable error that Run
    /// prints.
    /// </summary>
    static GameObject Find(string name)
    {
        GameObject g = GameObject.Find(name);
        if (g == null) throw new ArgumentException("no object '" + name + "'");
        return g;
    }
    static void Need(string arg, string usage) { if (string.IsNullOrWhiteSpace(arg)) throw new ArgumentException(usage); }
    /// <summary>
    /// Invariant culture, so "0.5" parses the same on every system locale; NumberStyles.Float also
    /// accepts a sign and an exponent.
    /// </summary>
    static bool TryNum(string s, out float v) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v);
    /// <summary>Takes a trailing number off the words as the duration (when other words remain), else the default tap.</summary>
    static float Duration(List<string> words)
    {
        // Removes the number from the caller's list, so the words left are the name or values
        // without the seconds.
        if (words.Count >= 2 && TryNum(words[words.Count - 1], out float s)) { words.RemoveAt(words.Count - 1); return s; }
        return Tap;
    }

    void Frames(int n)
    {
        // Stops early once a quit is requested; each step is followed by a throttled print.
        for (int i = 0; i < n && !Host.QuitRequested; i++)
        {
            Host.Step();
            PrintGui(false);
        }
    }

    /// <summary>Prints the GUI lines when they differ from the last print (between frames, at most once a game second).</summary>
    void PrintGui(bool force)
    {
        var now = Host.GuiLines;
        // An unchanged GUI is never printed, even when the print is forced.
        if (now.SequenceEqual(printed)) return;
        if (!force && Host.realtime - printedAt < PrintEvery) return;
        // ToList keeps a separate copy, so later changes to Host.GuiLines do not alter the lines
        // compared against.
        printed = now.ToList(); printedAt = Host.realtime;
        output.WriteLine(printed.Count == 0 ? "--- GUI: nothing drawn ---" : "--- GUI ---");
        foreach (string l in printed) output.WriteLine(l);
    }
}
