// Stands for Rope2, a rope script: a rope between PointA and PointB, drawn here as a LineRenderer on PointA's
// object (callers destroy that LineRenderer after DestroyRope). The rope object is tagged "ropeLink", as the
// callers find ropes by that tag and take the Rope2 of each.
using UnityEngine;

public class Rope2 : MonoBehaviour
{
    public GameObject PointA;
    public GameObject PointB;
    LineRenderer line;

    void Awake()
    {
        gameObject.tag = "ropeLink";
    }

    public void RebuildRope()
    {
        if (!PointA || !PointB) return;
        line = PointA.GetComponent<LineRenderer>();
        if (!line) line = PointA.AddComponent<LineRenderer>();
        line.enabled = true;
        line.SetVertexCount(2);
        Update();
    }

    void Update()
    {
        if (!line || !PointA || !PointB) return;
        line.SetPosition(0, PointA.transform.position);
        line.SetPosition(1, PointB.transform.position);
    }

    public void DestroyRope()
    {
        if (line) line.enabled = false;
        line = null;
    }
}
