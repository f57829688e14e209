// The scenes the game loads, registered with the engine stand-in: each builder makes the fewest objects that the
// scene's scripts look up, with the values Unity's inspector would hold (no scene files).
using UnityEngine;

public static class GameScenes
{
    /// <summary>Registers every scene, the menu first (the scene the player loads at start).</summary>
    public static void RegisterAll()
    {
        Host.RegisterScene("Menu", BuildMenu);
        // "SplashIntro" and "_Mother_SCENE", and the Resources (among them the hero pictures skippers/9 and
        // skippers/10 that MenuGUI.ShowInput shows beside the name field).
        GameScene.Register();
    }

    /// <summary>
    /// The main menu (scene 0): StartGame (settings at start-up), MenuGUI (with its GUIText and AudioSource, the panel
    /// manager and its textures), the panel manager "MainMenu" with the panels "Main" and "Options", the main
    /// camera (Camera.main, which MenuGUI flies; Performance's cam_inner with DepthOfField and anti-aliasing;
    /// MoveObject.use), and the two heroes to pick from (HeroSelect; the player's `mouse maleHero`).
    /// </summary>
    static void BuildMenu()
    {
        GameObject cam = new GameObject("Main Camera", typeof(Camera), typeof(AudioListener), typeof(DepthOfField),
            typeof(AntialiasingAsPostEffect), typeof(Performance), typeof(MoveObject));
        cam.tag = "MainCamera";
        // StartGame wakes once a run: the menu that Pause brings back (StartGame._backFromGame) must not clear it.
        if (!StartGame._backFromGame) new GameObject("StartGame", typeof(StartGame));
        GameObject panels = new GameObject("MainMenu", typeof(UIPanelManager));
        foreach (string name in new[] { "Main", "Options" })
        {
            GameObject panel = new GameObject(name);
            panel.transform.parent = panels.transform;
            panel.SetActive(false);
        }
        MenuGUI menu = new GameObject("MenuGUI", typeof(GUIText), typeof(AudioSource)).AddComponent<MenuGUI>();
        menu.mainMenu = panels.GetComponent<UIPanelManager>();
        menu.bgInfo = new Texture2D(487, 183) { name = "bgInfo" };
        menu.hudSkin = new GUISkin { name = "hudSkin" };
        Hero("maleHero", 1, new Vector3(-1410, 2, -1090));
        Hero("femaleHero", 0, new Vector3(-1410, 2, -1084));
    }

    static void Hero(string name, int hero, Vector3 position)
    {
        GameObject g = new GameObject(name, typeof(BoxCollider));
        g.transform.position = position;
        g.AddComponent<HeroSelect>().hero = hero;
    }
}
