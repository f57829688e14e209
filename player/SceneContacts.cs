// The host's contact detection for the player's boat in the game scene: the engine stand-in moves rigidbodies
// without detecting contacts, so this object raises the boat's OnCollisionEnter/OnCollisionExit when its hull
// starts and stops overlapping a solid (non-trigger) collider outside the boat (a reef, a moored boat...), and
// OnTriggerEnter/OnTriggerExit on a zone (ZoneCheck) when the boat comes into or leaves its box, as Unity does from
// the first step (a career starts inside a zone).
using System.Collections.Generic;
using UnityEngine;

public class BoatContacts : MonoBehaviour
{
    readonly HashSet<Collider> touching = new HashSet<Collider>();
    readonly HashSet<Collider> inZones = new HashSet<Collider>();

    void FixedUpdate()
    {
        GameObject boat = Simulation._boat;
        Collider hull = boat != null ? boat.collider : null;
        if (hull == null || hull.isTrigger || !boat.activeInHierarchy) { touching.Clear(); inZones.Clear(); return; }
        foreach (ZoneCheck z in (ZoneCheck[])FindObjectsOfType(typeof(ZoneCheck)))
        {
            bool now = z.collider.bounds.Contains(boat.transform.position);
            if (now && inZones.Add(z.collider)) z.SendMessage("OnTriggerEnter", hull);
            else if (!now && inZones.Remove(z.collider)) z.SendMessage("OnTriggerExit", hull);
        }
        Bounds b = hull.bounds;
        Vector3 v = boat.rigidbody != null ? boat.rigidbody.velocity : Vector3.zero;
        foreach (Collider c in (Collider[])FindObjectsOfType(typeof(Collider)))
        {
            if (c == hull || c.isTrigger || !c.enabled || !c.gameObject.activeInHierarchy || c.transform.IsChildOf(boat.transform)) continue;
            bool now = b.Intersects(c.bounds);
            Vector3 rel = v - (c.attachedRigidbody != null ? c.attachedRigidbody.velocity : Vector3.zero);
            if (now && touching.Add(c)) boat.SendMessage("OnCollisionEnter", new Collision(c, rel), SendMessageOptions.DontRequireReceiver);
            else if (!now && touching.Remove(c)) boat.SendMessage("OnCollisionExit", new Collision(c, rel), SendMessageOptions.DontRequireReceiver);
        }
    }
}

/// <summary>
/// The host's trigger detection for one trigger (the engine stand-in raises no trigger messages by itself):
/// OnTriggerEnter, OnTriggerStay every fixed step and OnTriggerExit on this object while a solid collider overlaps
/// it, as Unity sends them when one of the two has a rigidbody (not two colliders of one rigidbody). The overlap is
/// also taken in the trigger's own frame, so a trigger turned with its parent keeps its shape.
/// </summary>
public class TriggerContacts : MonoBehaviour
{
    // The solid colliders of this fixed step and their bounds, gathered once for all the triggers.
    static readonly List<Collider> solids = new List<Collider>();
    static readonly List<Bounds> solidBounds = new List<Bounds>();
    static int scannedFrame = -1;
    static float scannedAt = -1;
    readonly HashSet<Collider> inside = new HashSet<Collider>();

    void FixedUpdate()
    {
        Collider own = collider;
        if (own == null) return;
        if (scannedFrame != Time.frameCount || scannedAt != Time.time)
        {
            scannedFrame = Time.frameCount; scannedAt = Time.time;
            solids.Clear(); solidBounds.Clear();
            foreach (Collider c in (Collider[])FindObjectsOfType(typeof(Collider)))
                if (!c.isTrigger && c.enabled && c.gameObject.activeInHierarchy) { solids.Add(c); solidBounds.Add(c.bounds); }
        }
        Rigidbody body = own.attachedRigidbody;
        Bounds mine = own.bounds;
        var now = new HashSet<Collider>();
        for (int i = 0; i < solids.Count; i++)
        {
            Collider c = solids[i];
            if (c == own || !mine.Intersects(solidBounds[i])) continue;
            Rigidbody r = c.attachedRigidbody;
            if ((r != null || body != null) && r != body && Meets(own, solidBounds[i])) now.Add(c);
        }
        foreach (Collider c in now) if (inside.Add(c)) SendMessage("OnTriggerEnter", c, SendMessageOptions.DontRequireReceiver);
        foreach (Collider c in now) SendMessage("OnTriggerStay", c, SendMessageOptions.DontRequireReceiver);
        foreach (Collider c in new List<Collider>(inside)) if (!now.Contains(c) && inside.Remove(c)) SendMessage("OnTriggerExit", c, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>The other's bounds b, brought into the trigger's frame, meet its box (a sphere's: the cube around it).</summary>
    static bool Meets(Collider own, Bounds b)
    {
        BoxCollider box = own as BoxCollider;
        SphereCollider ball = own as SphereCollider;
        Bounds mine = box != null ? new Bounds(box.center, box.size) : new Bounds(ball != null ? ball.center : Vector3.zero, Vector3.one * (ball != null ? 2 * ball.radius : 1));
        Bounds other = new Bounds(own.transform.InverseTransformPoint(b.min), Vector3.zero);
        for (int i = 1; i < 8; i++)
            other.Encapsulate(own.transform.InverseTransformPoint((i & 1) != 0 ? b.max.x : b.min.x, (i & 2) != 0 ? b.max.y : b.min.y, (i & 4) != 0 ? b.max.z : b.min.z));
        return mine.Intersects(other);
    }
}
