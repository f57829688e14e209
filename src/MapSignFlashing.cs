/*
 * Each frame fades the material color from colorStart to colorEnd and back, each leg taking
 * duration seconds.
 */
using UnityEngine;

public class MapSignFlashing : MonoBehaviour
{
    public Color colorStart = Color.white;
    public Color colorEnd = Color.red;
    public float duration = 1.5f;
    private float lerp;
    void Update()
    {
        lerp = Mathf.PingPong(Time.time,duration)/duration;
        renderer.material.color = Color.Lerp(colorStart,colorEnd,lerp);
    }
}
