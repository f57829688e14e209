using UnityEngine;

/// <summary>
/// On the diver's ground sensor: triggered is 1 while it touches the sea floor and 0 otherwise. Swim
/// stops the diver and its sinking while it is 1, and clears it when enabled or disabled.
/// </summary>
[System.Serializable]
public class Swim_groundtrigger : MonoBehaviour
{
	[System.NonSerialized]
	public static int triggered;

	public void OnTriggerEnter(Collider hit)
	{
		triggered = 1;
	}

	public void OnTriggerExit(Collider hit)
	{
		triggered = 0;
	}
}
