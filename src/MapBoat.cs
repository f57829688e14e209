/*
 * Each frame sets this marker's yaw to the boat's yaw minus 90 degrees.
 */
using UnityEngine;

public class MapBoat : MonoBehaviour
{
    void Update()
    {
        Vector3 angles = transform.localEulerAngles;
        angles.y = Simulation._boat.transform.localEulerAngles.y - 90;
        transform.localEulerAngles = angles;
    }
}
