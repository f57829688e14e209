/*
 * Spins the attached object about its own up axis every frame, at rotateSpeed degrees per second.
 */
using System;

[Serializable]
public class SelfRotate : UnityEngine.MonoBehaviour
{
    public int rotateSpeed;
    public SelfRotate()
    {
        rotateSpeed = 60;
    }
    public virtual void Update()
    {
        // Multiplying by deltaTime keeps the turn rate per second independent of frame rate.
        this.transform.Rotate(UnityEngine.Vector3.up * (float)rotateSpeed * UnityEngine.Time.deltaTime, UnityEngine.Space.Self);
    }
    public virtual void Main()
    {
    }
}
