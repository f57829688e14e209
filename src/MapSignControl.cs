/*
 * Labels each port sign with its port name, then turns off flashing on every child and turns it on
 * for the destination port's sign.
 */
using UnityEngine;

[System.Serializable]
public class MapSignControl : MonoBehaviour
{
	public GameObject[] portSigns;
	
	public void Start ()
	{
		for (int i = 0; i < portSigns.Length; i++)
		{
			var sign = portSigns[i].GetComponent<TextMesh>();
			// Sign i takes port name i, so there must be no more signs than port names.
			sign.text = Simulation._ports[i];
		}
		
		SetFlashingObjects();
	}
	
	public void SetFlashingObjects ()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			transform.GetChild(i).gameObject.GetComponent<MapSignFlashing>().enabled = false;
		}
		
		// A value of -1 means no destination is set, so nothing is made to flash.
		if (Simulation._destination_port != -1)
		{
			portSigns[Simulation._destination_port].GetComponent<MapSignFlashing>().enabled = true;
		}
	}
}
