using System;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class Radar : MonoBehaviour
{
    public Texture blip;
    public Texture blip2;
    public Texture blip3;
    public Texture radarBG;
    GameObject[] gos; //all the items that show up on the mini map
    Transform centerObject; //The object that the map is centered around
    float radarRange;
    string missionTag;
    Texture blipChoice;
    float mapScale;
    float guiRatio;//where the icon will show up
    float pos_x;
    float pos_y;
    float mapWidth;
    float mapHeight;
    Vector2 mapCenter;
    float blipWidth;
    float radarWidth;

    public virtual void Awake()
    {
        //visual ratio
        guiRatio = (float)Screen.width * 1.0f / 3792.0f;

        // 3792x1728
        // 374x374

        pos_x = Screen.width - (590 * guiRatio);
        pos_y = Screen.height - (552 * guiRatio);
        mapWidth = 374 * guiRatio;
        mapHeight = mapWidth;
        radarWidth = 385 * guiRatio;
    }

    public virtual void OnEnable()
    {
        if (Simulation._boat == null)
            return;

        centerObject = Simulation._boat.transform;

        // Settings must run first, because getTargets searches by the missionTag they choose.
        setMissionSettings();

        // Targets are collected once per enable, so objects tagged later do not show until the
        // radar is enabled again.
        getTargets();
    }

    public virtual void OnGUI()
    {
        if (Simulation._mode_photo)
            return;

        if (Simulation._mode_menu)
            return;

        if (Simulation._mode_dive)
            return;

        if (Simulation._mode_preview)
            return;

        if (Pause._IsGamePaused)
            return;

        GUI.depth = 1;
        // Covers the case where OnEnable ran before the boat existed: its work is done once there is one.
        if (centerObject == null)
        {
            if (Simulation._boat == null)
                return;
            OnEnable();
        }

        GUI.DrawTexture(new Rect(pos_x, pos_y, mapWidth, mapHeight), radarBG);
        DrawBlips();
    }

    public virtual void drawBlip(Transform go)
    {
        var center = centerObject.position; //all calculations will be centered around this point
        var target = go.position;
        float dist = Vector3.Distance(center, target); //Distance between the center and target

        // Targets beyond radarRange are skipped so blips stay inside the map.
        if (dist > radarRange)
            return;

        float deltaX = center.x - target.x;
        float deltaZ = center.z - target.z; //Difference in Z axis might be called the Y axis. In my program it was the Z axis

        //Angle between True North and line going from center to target
        float angleCenter = Mathf.Atan2(deltaX, deltaZ) * Mathf.Rad2Deg - 270 - centerObject.eulerAngles.y;


        float offsetX = dist * Mathf.Cos(angleCenter * Mathf.Deg2Rad);
        float offsetY = dist * Mathf.Sin(angleCenter * Mathf.Deg2Rad);
        // World distance becomes pixels through mapScale: 500 units at 0.1 lands 50 pixels from
        // the center.
        offsetX = offsetX * mapScale;
        offsetY = offsetY * mapScale;

        GUI.DrawTexture(new Rect(mapCenter.x + offsetX, mapCenter.y + offsetY, blipWidth, blipWidth), blipChoice);
    }


    public virtual void DrawBlips()
    {
        if (gos == null)
            return;

        foreach (var t in gos)
        {
            // Destroyed objects compare equal to null in Unity and are skipped.
            if (t != null)
                drawBlip(t.transform);
        }
    }

    public virtual void getTargets()
    {
        //Grab all objects with the mission tag
        gos = GameObject.FindGameObjectsWithTag(missionTag);
    }

    public virtual void setMissionSettings()
    {
        // Branches are checked in order and the first active one wins; if none match, the previous
        // settings stay.
        if (Simulation._mission0.active)
        {
            blipChoice = blip;
            blipWidth = 24 * guiRatio;
            mapScale = 0.1f;
            // Offset by half a blip so the blip's middle, not its top-left corner, sits on the map
            // center.
            mapCenter = new Vector2(pos_x + mapWidth / 2 - blipWidth / 2, pos_y + mapHeight / 2 - blipWidth / 2);
            // World range at which a blip reaches the rim: with guiRatio 1 and mapScale 0.1, 385 *
            // 0.5 / 0.1 = 1925 units.
            radarRange = radarWidth * 0.50f / mapScale;
            missionTag = "MissionItem";
        }
        else if (Simulation._mission2.active)
        {
            blipChoice = blip;
            blipWidth = 24 * guiRatio;
            mapScale = 0.12f;
            mapCenter = new Vector2(pos_x + mapWidth / 2 - blipWidth / 2, pos_y + mapHeight / 2 - blipWidth / 2);
            radarRange = radarWidth * 0.50f / mapScale;
            missionTag = "MissionItem";
        }
        else if (Simulation._mission1.active)
        {
            blipChoice = blip;
            blipWidth = 24 * guiRatio;
            mapScale = 0.04f;
            mapCenter = new Vector2(pos_x + mapWidth / 2 - blipWidth / 2, pos_y + mapHeight / 2 - blipWidth / 2);
            radarRange = radarWidth * 0.50f / mapScale;
            missionTag = "CruisePropeller";
        }
        else if (Simulation._mission3.active)
        {
            blipChoice = blip2;
            blipWidth = 90 * guiRatio;
            mapScale = 0.1f;
            mapCenter = new Vector2(pos_x + mapWidth / 2 - blipWidth / 2, pos_y + mapHeight / 2 - blipWidth / 2);
            radarRange = radarWidth * 0.50f / mapScale;
            missionTag = "Tornado";
        }
        else if (Simulation._mode_treasure)
        {
            blipChoice = blip3;
            blipWidth = 24 * guiRatio;
            mapScale = 0.04f;
            mapCenter = new Vector2(pos_x + mapWidth / 2 - blipWidth / 2, pos_y + mapHeight / 2 - blipWidth / 2);
            radarRange = radarWidth * 0.50f / mapScale;
            missionTag = "TreasureSpot";
        }
    }
    public virtual void Main()
    {
    }
}
