/*
 * Sets a static flag when any collider enters this trigger, clears it on exit, and resets it on
 * enable.
 */
using UnityEngine;

[System.Serializable]
public class Swim_Bounds : MonoBehaviour
{
	[System.NonSerialized]
	public static bool bounds_reached;
	
	public void OnEnable()
	{
		bounds_reached = false;
	}

	public void OnTriggerEnter(Collider hit)
	{
		bounds_reached = true;
	}

	public void OnTriggerExit(Collider hit)
	{
		bounds_reached = false;
	}
}
