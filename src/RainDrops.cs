using UnityEngine;


[System.Serializable]
public class RainDrops : MonoBehaviour
{
    private Transform tr;
    private Transform camera_tr;

    public virtual void Start()
    {
        //store references to transform (optimization)
        tr = transform;
        // Simulation._camera must exist by Start; it is cached once and not read again.
        camera_tr = Simulation._camera.transform;
    }

    public virtual void OnEnable()
    {
        particleEmitter.emit = true;
    }

    public virtual void Update()
    {
        //keeps the rain around the the player
        tr.position = camera_tr.position;
        Vector3 pos = tr.position;
        // Height is pinned to 0, so the rain follows the camera only horizontally.
        pos.y = 0;
        tr.position = pos;

        //move the particle system a bit when in bow cam
        if (Simulation._cameraIndex == 1)
        {
            pos = tr.position;
            pos.y = -200;
            tr.position = pos;
        }
    }

    public virtual void OnDisable()
    {
        particleEmitter.emit = false;
    }
    public virtual void Main()
    {
    }
}
