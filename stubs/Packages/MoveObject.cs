// Stands for the community script MoveObject: coroutines that move or turn a transform over game time, run on
// the one instance `use`. MoveType is the game's own (src/MoveType.cs).
using System.Collections;
using UnityEngine;

public class MoveObject : MonoBehaviour
{
    public static MoveObject use;

    void Awake()
    {
        use = this;
    }

    /// <summary>From `from` to `to`, eased, in `time` seconds (MoveType.Time) or at `time` units a second (Speed).</summary>
    public IEnumerator Translation(Transform thisTransform, Vector3 from, Vector3 to, float time, MoveType moveType)
    {
        float rate = moveType == MoveType.Time ? 1f / time : time / Vector3.Distance(from, to);
        float t = 0f;
        while (t < 1f)
        {
            t += Time.deltaTime * rate;
            thisTransform.position = Vector3.Lerp(from, to, Mathf.SmoothStep(0f, 1f, t));
            yield return null;
        }
    }

    /// <summary>Turns by `degrees` (Euler, relative to the start rotation) in `time` seconds.</summary>
    public IEnumerator Rotation(Transform thisTransform, Vector3 degrees, float time)
    {
        Quaternion start = thisTransform.rotation;
        Quaternion end = start * Quaternion.Euler(degrees);
        float t = 0f;
        while (t < 1f)
        {
            t += Time.deltaTime / time;
            thisTransform.rotation = Quaternion.Slerp(start, end, t);
            yield return null;
        }
    }
}
