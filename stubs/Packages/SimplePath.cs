// Stands for SimplePath, an Asset Store path-finding kit: only the fields the game sets (agent top speed, the
// path manager's terrain).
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
