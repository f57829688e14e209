/*
 * Runs the main menu scene. Start resets audio and ocean render flags, then picks a GUI phase and
 * camera pose from StartGame's flags, and OnGUI draws that phase. ShowInput opens name entry only
 * when no name is saved. A Return with a long enough name, or an already saved name, calls
 * moveCameraMainMenu, which flies the camera and brings in the Main panel. The career buttons save
 * prefs through SavePrefs before fading into a level.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]public class MenuGUI : MonoBehaviour
{
    public UIPanelManager mainMenu;
    public Texture2D bgInfo;
    public GUISkin hudSkin;
    public bool deleteKeys;
    int guiPhase;
    bool playerInfo;
    Texture2D playerImg;
    /// <summary>
    /// These are the reference resolution the GUI Rect coordinates are written for. OnGUI scales by
    /// screen size over these values, so at 800x600 every rect is drawn at half size.
    /// </summary>
    float nativeHorizontalResolution = 1600f;
    float nativeVerticalResolution = 1200f;
    void Start()
    {
        Resources.UnloadUnusedAssets();//Unload unused loaded resources!
        guiText.enabled = false;
        AudioListener.volume = 1;
        Ocean.renderReflection = true;
        Ocean.renderRefraction = true;
        Ocean.renderUnderwaterRefraction = true;
        Ocean.renderUnderwater = true;
	    Ocean.renderWaterDepth = true;
        Performance._guiOn = false;
        // deleteKeys wipes every PlayerPrefs key, so ShowInput then finds no saved name and asks
        // for one again.
        if(deleteKeys==true)PlayerPrefs.DeleteAll(); //Kills all user defs for game. Needs to be set from editor to set this up
        // The back-from-game branch runs only when _firstTime is not true. It uses its own camera
        // pose and brings the menu in after a short delay instead of showing the hero label.
        if(StartGame._firstTime==true) //First time they play game there is no references saved to the game
        {
            Debug.Log("@@ MENUGUI: First time ever");
            guiPhase = 1;
            Camera.main.transform.position = new Vector3(-1425,4,-1086);
            Camera.main.transform.rotation = Quaternion.Euler(12.8f,107.3f,0);
        }
        else if(StartGame._backFromGame) //User came back to game.
        {
            Debug.Log("@@ MENUGUI: Back from game");
            guiPhase = 0;
            Camera.main.transform.position = new Vector3(-1336, 6.74f, -1060);
            Camera.main.transform.rotation = Quaternion.Euler(0,-141,0);
            audio.Play();
            StartCoroutine(BringMenu());
        }
        else if(StartGame._firstTime==false) //They are coming back a second time, first time they started game and skipped onboarding.
        {
            Debug.Log("@@ MENUGUI: Game start");
            guiPhase = 1;
            Camera.main.transform.position = new Vector3(-1425,4,-1086);
            Camera.main.transform.rotation = Quaternion.Euler(12.8f,107.3f,0);
        }
    }
    void OnGUI()
    {
        //---Apply resolution dependence (remove if fixed resolution and comment inner scope)
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, 
                                new Vector3(Screen.width/nativeHorizontalResolution, Screen.height/nativeVerticalResolution, 1));
        //---
        GUI.skin = hudSkin;
        // Phase 0 draws nothing here, leaving the UIPanelManager menu on screen by itself.
        if(guiPhase==0)
        {}
        else if(guiPhase==1)// FIRST PHASE, SHOW MAIN MENU
        {
            GUI.Label(new Rect(500,100,600,60), StartGame._strSelectHero,"fntWhiteBoldCenter");
        }
        else if (guiPhase == 2)// PLAYER INFO PHASE
        {
            GUI.DrawTexture(new Rect(556,953,487,183),bgInfo);
            GUI.DrawTexture(new Rect(556,879,130,130),playerImg);
            // The text field is named and focused every frame, so typing goes to it without a
            // click.
            GUI.SetNextControlName ("MyTextField");
            GUI.FocusControl ("MyTextField");
            // On the Return key-down event the text field is not drawn. The name must be longer
            // than two characters, and playerInfo stops a repeated Return from starting the camera
            // move twice.
            if(Event.current.type==EventType.KeyDown && Event.current.keyCode == KeyCode.Return)
            {
                if(StartGame._playerName.Length>2 && playerInfo==false)
                {
                    playerInfo = true;
                    moveCameraMainMenu();
                }
            }
            else StartGame._playerName = GUI.TextField(new Rect(740,1036,222,60),StartGame._playerName,14,"fntWhiteBoldLeft"); 
        }
    }
    public void ShowInput()
    {
        // A missing key returns the "none" default, which marks a player who never saved. Only
        // then is the portrait picked by hero (1 gives skippers/9, anything else gives
        // skippers/10) and the name entry shown.
        if(PlayerPrefs.GetString("Player Name","none")=="none")//if no prefs saved, user goes thru rigmarole to save game
        {
            if(StartGame._player_hero==1)playerImg = Resources.Load("skippers/9") as Texture2D;
            else playerImg = Resources.Load("skippers/10") as Texture2D;
            guiPhase = 2;
            playerInfo = false;
        }
        else moveCameraMainMenu();//else, we just move back for old player
    }
    public void OpenLevel(string level)
    {
        audio.Stop();
        LevelLoadFade.FadeAndLoadLevel(level, Color.black, 0.8f);
    }
    public IEnumerator DeployOptions()
    {
        // Performance._guiOn is set one second after the Options panel is brought in, while
        // HideOptions clears it at once.
        yield return new WaitForSeconds(1);
        Performance._guiOn = true;
    }
    public void StartNewCareer()
    {
        SavePrefs();
        StartGame._new_game = true;
        mainMenu.Dismiss();
        OpenLevel("SplashIntro");
    }
    public IEnumerator SetOldGame()
    {
        // A non-empty saved boat marks an existing save. Without one, a guiText message shows for
        // two seconds and no level loads.
        string _player_boat = PlayerPrefs.GetString("Player Boat");
        if(_player_boat!=string.Empty)
        {
            SavePrefs();
            StartGame._new_game = false;
            mainMenu.Dismiss();
            OpenLevel("_Mother_SCENE");
        }
        else
        {
            guiText.enabled = true;
            guiText.text = StartGame.str_NoGameSaved;
            yield return new WaitForSeconds(2);
            guiText.enabled = false;
        }
    }
    public IEnumerator BringMenu()
    {
        yield return new WaitForSeconds(0.3f);
        audio.Play();
        mainMenu.BringIn("Main");
    }
    public void moveCameraMainMenu()
    {
        guiPhase = 0;
        // Depth of field is turned off and the field of view set to 82 while the camera moves and
        // turns over 4.5 seconds.
        Performance.cam_inner.GetComponent<DepthOfField>().enabled = false;
        MoveObject.use.StartCoroutine(MoveObject.use.Translation(Camera.main.transform,
        new Vector3(-1425,4,-1086),new Vector3(-1383.6f,6.74f,-1119.6f),4.5f,MoveType.Time));
        MoveObject.use.StartCoroutine(MoveObject.use.Rotation(Camera.main.transform,new Vector3(0,-107.3f,13),4.5f));
        Performance.cam_inner.camera.fieldOfView = 82;
        mainMenu.BringIn("Main");
        audio.Play();
    }
    public void StartOldGame()
    {
        StartCoroutine(SetOldGame());
    }
    public void ShowOptions()
    {
        mainMenu.BringIn("Options");
        StartCoroutine(DeployOptions());
    }
    public void HideOptions()
    {
        Performance._guiOn = false;
    }
    public void QuitGame()
    {
        // Web player builds skip Application.Quit, so QuitGame does nothing there.
        bool fWebPlayer = Application.platform==RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer;
        if(fWebPlayer==false)Application.Quit();
    }
    public void SavePrefs()
    {
        Debug.Log("@@ Saving Prefs...");
        // Newline and carriage-return characters are stripped, one Replace at a time, before the
        // name is stored.
        StartGame._playerName = StartGame._playerName.Replace("\n",string.Empty);//Sorry but somehow it does not replace two at the same time
        StartGame._playerName = StartGame._playerName.Replace("\r",string.Empty);//Sorry but somehow it does not replace two at the same time
        PlayerPrefs.SetString("TGL Version", StartGame._version);
        PlayerPrefs.SetString("Player Name", StartGame._playerName);
        PlayerPrefs.SetInt("Player Hero", StartGame._player_hero);
        PlayerPrefs.SetInt("Game Level", StartGame._game_level);
        PlayerPrefs.SetInt("Game Style", StartGame._game_style);
        // Boolean settings are stored as ints, 1 for true and 0 for false.
        if(StartGame._game_shadows==true)PlayerPrefs.SetInt("Game Shadows", 1);
        else PlayerPrefs.SetInt("Game Shadows", 0);
        if(StartGame._game_AA==true)PlayerPrefs.SetInt("Game AA", 1);
        else PlayerPrefs.SetInt("Game AA", 0);
        if(StartGame._game_DOF==true)PlayerPrefs.SetInt("Game DOF", 1);
        else PlayerPrefs.SetInt("Game DOF", 0);
    }
}
