/*
 * Streams one terrain zone in and out as the player's boat enters and leaves this trigger. On
 * entry, outside port or docking modes, LoadZone downloads the zone's asset bundle through the
 * cache, loads its scene additively, tunes its terrain and links it to neighbouring zones. Leaving
 * while not paused, or the Pause._UnloadTerrains flag, destroys the root and unloads the bundle.
 * Simulation._zonesLoading counts loads in progress across zones, and lightmaps are set when it
 * returns to zero.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]public class ZoneCheck:MonoBehaviour
{
    public int loadDistance = 2500;
    public string levelName;
    public string terrainLeftStr;
    public string terrainRightStr;
    public string terrainTopStr;
    public string terrainBottomStr;
    /// <summary>
    /// Together these flags stop a second trigger entry from starting another load while one is
    /// running or after it has finished.
    /// </summary>
    bool m_isLoaded;
    bool m_IsLoading;
    AssetBundle m_ZoneBundle;
    GameObject m_Root;
    Terrain m_Terrain;

    void OnEnable()
    {
        m_isLoaded = false;
        m_IsLoading = false;
    }
    void Update()
    {
        // The flags are cleared before UnloadZone runs its delayed steps, so this branch fires
        // once for each loaded zone.
        if(Pause._UnloadTerrains && m_isLoaded==true)
        {
            Debug.Log("@@"+Time.time+" OFF: "+levelName);
            StartCoroutine(UnloadZone());
            m_isLoaded = false;
            m_IsLoading = false;
        }
    }
    void OnTriggerEnter(Collider hit)
    {
        if(Simulation._mode_port==true||Simulation._mode_docking==true)
        {}
        else{
            if(hit.gameObject.tag=="Boat" && hit.gameObject.layer==LayerMask.NameToLayer("MyBoat"))
            {
                if(m_IsLoading == false && m_isLoaded == false)
                {
                    StartCoroutine(LoadZone());
                    Debug.Log("@@"+Time.time+" ON: "+levelName);
                }
            }
        }
    }
    void OnTriggerExit(Collider hit)
    {
        if(Pause._IsGamePaused==false)
        {
            if(Simulation._mode_port==true||Simulation._mode_docking==true)
            {}
            else{
                if(hit.gameObject.tag=="Boat" && hit.gameObject.layer==LayerMask.NameToLayer("MyBoat"))
                {
                    // Unlike Update, this path leaves m_isLoaded set until UnloadZone finishes two
                    // frames later.
                    if(m_isLoaded == true)
                    {
                        Debug.Log("@@"+Time.time+" OFF: "+levelName);
                        StartCoroutine(UnloadZone());
                    }
                }
            }
        }
    }
    IEnumerator LoadZone()
    {
        // The shared counter goes up here and comes down at each yield break and at the end of the
        // load.
        Simulation._zonesLoading++;
        m_IsLoading = true;
        string fullUrl = Simulation.Functions_inst.GetBaseUrl() + levelName + ".assetbundle";
        // Version 1 is passed to the cache, so a cached copy with that version is reused instead
        // of downloaded again.
        WWW cachedDownload = WWW.LoadFromCacheOrDownload(fullUrl,1);
        yield return cachedDownload;
        if(cachedDownload.error!=null)
        {    
            Debug.LogError(levelName+":: "+cachedDownload.error);
            m_IsLoading = false;
            cachedDownload.Dispose();
            cachedDownload = null;
            Simulation._zonesLoading--;
            yield break;
        }
        m_ZoneBundle = cachedDownload.assetBundle;
        cachedDownload.Dispose();
        cachedDownload = null;
        if(m_ZoneBundle==null)
        {
            Debug.LogError(levelName+":: m_ZoneBundle = null");
            m_IsLoading = false;
            Simulation._zonesLoading--;
            yield break;
        }
        // The scene loads under the same levelName. One more frame passes before the root is
        // looked up at the scene's top level by that name.
        AsyncOperation async = Application.LoadLevelAdditiveAsync(levelName);
        yield return async;
        yield return 0;
        m_Root = GameObject.Find("/"+levelName);
        m_Terrain = (Terrain)m_Root.GetComponentInChildren(typeof(Terrain));
        if(m_Terrain!=null)
        {
            // The underwater terrain is tuned with -1 instead of the game level.
            if(levelName=="Terrain_Underwater")
            Simulation.Performance_inst.StartCoroutine(Simulation.Performance_inst.TerrainTweaks(m_Terrain,-1));
            else Simulation.Performance_inst.StartCoroutine(Simulation.Performance_inst.TerrainTweaks(m_Terrain,StartGame._game_level));
        }
        // Lights are on for hours 5 through 18 and off otherwise; hour 4 or hour 19 turns them
        // off.
        if(TimeOfDay._TimeOfDay_Hour < 5 || TimeOfDay._TimeOfDay_Hour > 18)
        TimeOfDay.LightsOn = false;
        else TimeOfDay.LightsOn = true;
        HookUpNeighbors();
        m_isLoaded = true;
        m_IsLoading = false;
        Simulation._zonesLoading--;
        // Lightmaps are set only when the last zone load that was running at the same time
        // finishes.
        if(Simulation._zonesLoading==0)
        {
            Simulation.TimeOfDay_inst.SetLightMapsAtLoad();
        }
    }
    IEnumerator UnloadZone()
    {
        yield return 0;
        if(m_Root){Destroy(m_Root);}
        else
        {
            Debug.LogError(levelName+":: Root for zone has already been unloaded:");
        }
        m_Terrain = null;
        m_Root = null;
        yield return 0;
        // Unload(true) also unloads objects loaded from the bundle, and it runs after the root has
        // been destroyed.
        m_ZoneBundle.Unload(true);
        m_ZoneBundle = null;
        m_isLoaded = false;
    }
    public void HookUpNeighbors()
    {
        // Each side is looked up as a top-level object named by its field. An empty name or a
        // missing object leaves that side null.
        Terrain ZLeft,ZRight,ZT,ZB;
        ZLeft=ZRight=ZT=ZB=null;
        GameObject Zobj;
        if(terrainLeftStr!=string.Empty)
        {
            Zobj = GameObject.Find("/"+terrainLeftStr);
            if(Zobj!=null)
            {
                ZLeft = (Terrain)Zobj.GetComponent(typeof(Terrain));
            }
        }
        if(terrainRightStr!=string.Empty)
        {
            Zobj = GameObject.Find("/"+terrainRightStr);
            if(Zobj!=null)
            {
                ZRight = (Terrain)Zobj.GetComponent(typeof(Terrain));
            }
        }
        if(terrainTopStr!=string.Empty)
        {
            Zobj = GameObject.Find("/"+terrainTopStr);
            if(Zobj!=null)
            {
                ZT = (Terrain)Zobj.GetComponent(typeof(Terrain));
            }
        }
        if(terrainBottomStr!=string.Empty)
        {
            Zobj = GameObject.Find("/"+terrainBottomStr);
            if(Zobj!=null)
            {
                ZB = (Terrain)Zobj.GetComponent(typeof(Terrain));
            }
        }
        // SetNeighbors takes left, top, right, bottom in that order. Missing neighbours go in as
        // null, and the call is skipped when none are found or this zone has no terrain.
        if(m_Terrain!=null && (ZLeft!=null || ZRight!=null || ZT!=null || ZB!=null))
        m_Terrain.SetNeighbors(ZLeft,ZT,ZRight,ZB);
    }
    public string GetTerrainName(string suffix)
    {
        // The format adds an underscore after "Terrain_", so suffix "3" gives "Terrain__3".
        return string.Format("{0}_{1}", "Terrain_", suffix);
    }
}
