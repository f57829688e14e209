// Stands for SailsMorpher, the mesh-morph animation of the sails: Animate(clip) plays one loop of the clip
// ("Sails", "SailsDown", "SailsUp", "InIronsF", "InIronsB"), lasting m_OneLoopLength seconds of game time.
using System.Collections;
using UnityEngine;

public class SailsMorpher : MonoBehaviour
{
    public float m_OneLoopLength = 1f;

    public IEnumerator Animate(string clip)
    {
        yield return new WaitForSeconds(m_OneLoopLength);
    }
}
