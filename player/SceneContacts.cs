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
