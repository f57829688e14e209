// Issue 2's jobs through the player: start-up settings, the main menu, the options, Continue, Quit and New career;
// then the rules under them.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Runs the menu scene on a store file kept for the whole test, so each Run in a test starts fresh
/// but sees what earlier runs saved. Saved clears the Host and writes a store directly, the way a
/// returning player of this version would leave it. The checks read the log and drawn GUI lines
/// each run returns, plus statics such as the chosen hero and the loaded level.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// Xunit builds a new instance for every test, so each test gets its own store file.
    /// </summary>
    readonly string prefs = Path.Combine(Path.GetTempPath(), "menu-" + Guid.NewGuid() + ".prefs");

    /// <summary>A first run up to the main menu: pick the man, name him Bob.</summary>
    const string Named = "mouse maleHero\ntype Bob\nkey Return\nwait 5\n";

    /// <summary>A store as a returning player of this version left it (the key, value pairs given).</summary>
    void Saved(params object[] kv)
    {
        Host.Reset();
        // The path is set after the Host reset, so the values written below go into this test's
        // store file.
        Host.PrefsPath = prefs;
        // Written before the pairs, so a pair can replace it with another version; the wipe case
        // does this with v.1.0.42.
        PlayerPrefs.SetString("TGL Version", "v.1.0.43");
        for (int i = 0; i < kv.Length; i += 2)
            if (kv[i + 1] is int n) PlayerPrefs.SetInt((string)kv[i], n); else PlayerPrefs.SetString((string)kv[i], (string)kv[i + 1]);
        PlayerPrefs.Save();
    }

    /// <summary>A new start of the player on the same store (statics as a fresh process has them).</summary>
    string Run(string script, bool backFromGame = false) { return PlayerRun.Run(script, prefs, backFromGame); }

    static bool CameraAt(float x, float y, float z) => Vector3.Distance(Camera.main.transform.position, new Vector3(x, y, z)) < 0.01f;

    [Fact]
    public void StartUp_FirstRunKeepsDefaults_ReturningPlayerGetsSettings_OtherVersionWipes()
    {
        // A run with an empty store reports the first start and shows the hero choice.
        string first = Run("wait 0.1");
        Assert.Contains("@@ STARTGAME: First time: Version: v.1.0.43  Name:   Level: 0 Style:  0", first);
        Assert.Contains("@@ MENUGUI: First time ever", first);
        Assert.Contains("[label] " + StartGame._strSelectHero, first);

        Saved("Player Name", "Ann", "Game Level", 2, "Game Style", 1, "Game Shadows", 0, "Game AA", 1, "Game DOF", 1);
        string back = Run("send MenuGUI ShowOptions\nwait 1.5");
        Assert.Contains("@@ Old User: Version: v.1.0.43  Name: Ann  Level: 2 Style:  1", back);
        Assert.Contains("@@ MENUGUI: Game start", back);
        Assert.Contains("[" + StartGame.str_lvl_SIMPLE + "]", back);
        Assert.Contains("[" + StartGame.str_lvl_TROPIC + "]", back);
        Assert.Contains("[toggle] " + StartGame.str_game_shadows + " off", back);
        Assert.Contains("[toggle] " + StartGame.str_game_AA + " on", back);
        Assert.Contains("[toggle] " + StartGame.str_game_DOF + " on", back);

        // A stored version different from this one makes the start wipe the store and treat the
        // player as new.
        Saved("TGL Version", "v.1.0.42", "Player Name", "Ann");
        string wiped = Run("wait 0.1");
        Assert.Contains("installed version: v.1.0.42, this version: v.1.0.43", wiped);
        Assert.Contains("@@ STARTGAME: First time", wiped);
    }

    [Fact]
    public void MainMenu_HeroAndName_ShortNameDoesNothing_ReturningPlayerSkipsTheName()
    {
        // A two-letter name does not open the main panel, and the camera stays at its first
        // position.
        string o = Run("mouse maleHero\ntype Bo\nkey Return\nwait 1");
        Assert.Equal(1, StartGame._player_hero);
        Assert.Contains("[texture] 9", o);          // the man's picture beside the name field
        Assert.Contains("[textfield] Bo", o);
        Assert.DoesNotContain("Panel in: Main", o);
        Assert.True(CameraAt(-1425, 4, -1086));

        // Bob is long enough, so the main panel slides in and the camera moves to the menu view.
        o = Run(Named);
        Assert.Contains("Panel in: Main", o);
        Assert.True(CameraAt(-1383.6f, 6.74f, -1119.6f));

        Saved("Player Name", "Ann");
        // With a stored name, clicking a hero goes straight to the main panel with no name field.
        o = Run("mouse femaleHero\nwait 0.5");
        Assert.Equal(0, StartGame._player_hero);
        Assert.DoesNotContain("[textfield]", o);
        Assert.Contains("Panel in: Main", o);
    }

    [Fact]
    public void Options_ChoicesAreSavedAndReadBackAtNextStart()
    {
        string[] clicks = { StartGame.str_lvl_FANTASTIC, StartGame.str_lvl_OLDSTYLE, StartGame.str_game_shadows, StartGame.str_game_AA, StartGame.str_game_DOF };
        // Picks the last level and the last style, and clicks each of the three toggles once
        // before starting a career.
        Run(Named + "send MenuGUI ShowOptions\nwait 1.5\n" + string.Concat(clicks.Select(c => "click " + c + "\n"))
            + "send MenuGUI HideOptions\nsend MenuGUI StartNewCareer\nwait 1");
        string o = Run("send MenuGUI ShowOptions\nwait 1.5");
        // The last of the six levels is stored as 5 and the last of the four styles as 3; the
        // brackets mark those entries in the grid and toolbar.
        Assert.Contains("Name: Bob  Level: 5 Style:  3", o);
        Assert.Contains("[grid] 最快的 | 快的 | 简单的 | 好的 | 漂亮的 | [不可思议的]", o);
        Assert.Contains("[toolbar] 普通视角 | 热带热 | 影片式 | [旧式]", o);
        Assert.Contains("[toggle] " + StartGame.str_game_shadows + " off", o);
        Assert.Contains("[toggle] " + StartGame.str_game_AA + " on", o);
        Assert.Contains("[toggle] " + StartGame.str_game_DOF + " on", o);
    }

    [Fact]
    public void Continue_WithNoSavedBoat_ShowsNoGameSavedFor2s_QuitQuits()
    {
        Saved("Player Name", "Ann");
        // With a name but no saved boat, the message appears and is gone again within 2.5 seconds,
        // and the menu scene stays loaded.
        string o = Run("mouse maleHero\nsend MenuGUI StartOldGame\nwait 2.5");
        Assert.Contains("[guitext] " + StartGame.str_NoGameSaved, o);
        Assert.DoesNotContain(Host.GuiLines, l => l.StartsWith("[guitext]"));
        Assert.Equal("Menu", Application.loadedLevelName);

        Assert.EndsWith("(quit)", Run("send MenuGUI QuitGame\nwait 1").TrimEnd());
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void NewCareer_SavesSettingsAndLoadsSplashIntro()
    {
        string o = Run(Named + "send MenuGUI StartNewCareer\nwait 0.5");
        Assert.Contains("@@ Saving Prefs...", o);
        Assert.Equal("Menu", Application.loadedLevelName);   // the fade takes 0.8 s
        o = Run(Named + "send MenuGUI StartNewCareer\nwait 1");
        Assert.Contains("%: 0", o);                           // SplashIntro's ProgressBar loads the game
        Assert.True(StartGame._new_game);
        // The next start finds Bob stored, which shows that the career start saved the settings.
        Assert.Contains("@@ Old User: Version: v.1.0.43  Name: Bob", Run("wait 0.1"));
    }

    [Fact]
    public void NameField_TheHeroPictureFollowsThePick_PickedOnce_FourteenCharactersAtMost()
    {
        // The second hero click changes nothing, and only the first 14 characters of a 20-letter
        // name are kept.
        string o = Run("mouse femaleHero\nmouse maleHero\ntype ABCDEFGHIJKLMNOPQRST");
        Assert.Equal(0, StartGame._player_hero);
        Assert.Contains("[texture] 10", o);
        Assert.DoesNotContain("[texture] 9", o);
        Assert.Contains("[textfield] ABCDEFGHIJKLMN", o);
        Assert.DoesNotContain("[textfield] ABCDEFGHIJKLMNO", o);
    }

    [Fact]
    public void StartUp_OnlyAStoredOneTurnsAnOptionOn_LevelIsTakenUnchecked()
    {
        // Level 7 is stored as given, but it lies past the six grid entries, so none is marked.
        // Shadows 2 and AA -1 read as off, as does a DOF that was never stored.
        Saved("Player Name", "Ann", "Game Level", 7, "Game Shadows", 2, "Game AA", -1);
        string o = Run("send MenuGUI ShowOptions\nwait 1.5");
        Assert.Contains("Level: 7 Style:  0", o);
        Assert.Contains("[grid] 最快的 | 快的 | 简单的 | 好的 | 漂亮的 | 不可思议的", o);   // nothing chosen
        Assert.Contains("[toggle] " + StartGame.str_game_shadows + " off", o);
        Assert.Contains("[toggle] " + StartGame.str_game_AA + " off", o);
        Assert.Contains("[toggle] " + StartGame.str_game_DOF + " off", o);
    }
}
