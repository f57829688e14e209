// Stands for SimplePath, an Asset Store path-finding kit: only the fields the game sets (agent top speed, the
// path manager's terrain) and the agent's steering of a pirate boat.
using UnityEngine;

public class SteeringAgentComponent : MonoBehaviour
{
    public float m_maxSpeed;
}

public class PathManagerComponent : MonoBehaviour
{
    public PathTerrainComponent m_pathTerrainComponent;
}

public class PathTerrainComponent : MonoBehaviour
{
}

/// <summary>
/// Stands for the path-finding kit's steering on a pirate boat (SimplePath's agent seeking the player's boat):
/// during a chase it heads for the player's boat at the agent's top speed and stops alongside it.
/// </summary>
public class PirateSteering : MonoBehaviour
{
    public float stopDistance = 8f;

    void FixedUpdate()
    {
        if (!Simulation._mode_pirate || Simulation._mode_preview || Simulation._boat == null) return;
        Vector3 to = Simulation._boat.transform.position - transform.position;
        to.y = 0;
        float step = GetComponent<SteeringAgentComponent>().m_maxSpeed * Time.fixedDeltaTime;
        if (to.magnitude <= stopDistance) return;
        transform.rotation = Quaternion.LookRotation(to);
        transform.position += to.normalized * Mathf.Min(step, to.magnitude - stopDistance);
    }
}
