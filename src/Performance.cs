using UnityEngine;

/// <summary>
/// The menu's options screen, counterpart of PerformanceInGame. While _guiOn (set by MenuGUI a second after the
/// "Options" panel comes in, cleared by HideOptions) it shows the quality levels, the game styles and the
/// shadows, anti-aliasing and depth-of-field switches; a choice sets StartGame's field, which MenuGUI.SavePrefs
/// stores and PerformanceInGame applies in the game. cam_inner is the menu camera this sits on.
/// </summary>
[System.Serializable]
public class Performance : MonoBehaviour
{
    public static bool _guiOn;
    public static Camera cam_inner;

    void Awake()
    {
        cam_inner = camera;
    }

    void OnGUI()
    {
        if (!_guiOn) return;
        string[] levels = { StartGame.str_lvl_FASTEST, StartGame.str_lvl_FAST, StartGame.str_lvl_SIMPLE,
            StartGame.str_lvl_GOOD, StartGame.str_lvl_BEAUTIFUL, StartGame.str_lvl_FANTASTIC };
        string[] styles = { StartGame.str_lvl_NORMAL, StartGame.str_lvl_TROPIC, StartGame.str_lvl_CINEMATIC, StartGame.str_lvl_OLDSTYLE };
        GUI.Label(new Rect(40, 40, 400, 30), StartGame.str_lvl_QUALITY);
        StartGame._game_level = GUI.SelectionGrid(new Rect(40, 75, 330, 60), StartGame._game_level, levels, 3);
        GUI.Label(new Rect(40, 150, 400, 30), StartGame.str_lvl_ENVIRONMENT);
        StartGame._game_style = GUI.Toolbar(new Rect(40, 185, 440, 30), StartGame._game_style, styles);
        StartGame._game_shadows = GUI.Toggle(new Rect(40, 230, 200, 30), StartGame._game_shadows, StartGame.str_game_shadows);
        StartGame._game_AA = GUI.Toggle(new Rect(40, 265, 200, 30), StartGame._game_AA, StartGame.str_game_AA);
        StartGame._game_DOF = GUI.Toggle(new Rect(40, 300, 200, 30), StartGame._game_DOF, StartGame.str_game_DOF);
    }
}
