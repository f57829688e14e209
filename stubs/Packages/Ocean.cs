// Stands for the community "Ocean" water package (this game made its render flags static): Ocean, with a flat
// sea at the Ocean object's height, and WaterPostEffect, Boyancy and BoyancyNPC of the same package.
using UnityEngine;

public class Ocean : MonoBehaviour
{
    public static bool renderReflection, renderRefraction, renderUnderwaterRefraction, renderUnderwater, renderWaterDepth;
    public static float waterDirtyness, scale, choppy_scale;

    /// <summary>The sea is flat: its height everywhere is this object's height.</summary>
    public float GetWaterHeightAtLocation(float x, float z)
    {
        return transform.position.y;
    }
}

/// <summary>The underwater image effect on a camera; only switched on and off.</summary>
public class WaterPostEffect : MonoBehaviour
{
}

/// <summary>Keeps a floating object from sinking below the sea (the object tagged "Water").</summary>
public class Boyancy : MonoBehaviour
{
    void FixedUpdate()
    {
        GameObject water = GameObject.FindWithTag("Water");
        Ocean ocean = water ? water.GetComponent<Ocean>() : null;
        if (!ocean) return;
        Vector3 p = transform.position;
        float h = ocean.GetWaterHeightAtLocation(p.x, p.z);
        if (p.y >= h) return;
        transform.position = new Vector3(p.x, h, p.z);
        if (rigidbody && rigidbody.velocity.y < 0)
            rigidbody.velocity = new Vector3(rigidbody.velocity.x, 0, rigidbody.velocity.z);
    }
}

/// <summary>The same float, on the NPC boats.</summary>
public class BoyancyNPC : Boyancy
{
}
