/*
 * When a collider tagged "Boat" stays inside this trigger, the port switches between a day and a
 * night look based on TimeOfDay._TimeOfDay_Hour. Leaving the trigger restores the day look.
 * SetPortNight turns on the PortLights hierarchy and gives PortGlasses' children the night
 * material, and SetPortDay reverses both. LightsOn records the last look applied, so each switch
 * runs once per change rather than on every physics step.
 */
using UnityEngine;

[System.Serializable]
public class PortServiceAreaSensor : MonoBehaviour {
	
	public GameObject PortLights;		//these are emt6ies dou to lighting sync with weather
	public Transform PortGlasses;
	public Material Day_Material;
	public Material Night_Material;
		private	bool LightsOn;

//=============================================
	
	public virtual void Start () {
		// The lights start off to match LightsOn being false, so the first night-time stay turns
		// them on.
		PortLights.SetActiveRecursively(false);
		LightsOn=false;
	}

//=============================================
	public virtual void OnTriggerExit (Collider hit) {
		if (hit.transform == null) return;
		if(hit.transform.tag == "Boat"){
			if(LightsOn) {
				// Leaving turns the lights off and the glass back to day, so a return by day,
				// which switches nothing while LightsOn is false, finds them right.
				SetPortDay();
			}
		}
	}

//=============================================
	public virtual void OnTriggerStay (Collider hit) {
		if (hit.transform == null) return;
		if(hit.transform.tag == "Boat"){
			// Hours 5 through 18 inclusive count as day: hour 18 is day, while hours 19 and 4 are
			// night.
			if((TimeOfDay._TimeOfDay_Hour>=5 && TimeOfDay._TimeOfDay_Hour<=18)) {
				if(LightsOn) 	{ SetPortDay();		}
			} else {		//night
				if(!LightsOn)	{ SetPortNight();	}
			}
		}
	}

//====================================
	public virtual void SetPortNight(){
		if(PortLights!=null)					{	PortLights.SetActiveRecursively(true);}
		if(PortGlasses!=null)	{
			for(int ix=0; ix<PortGlasses.childCount;ix++){
				// Only direct children of PortGlasses are changed, and each one needs a renderer.
				PortGlasses.GetChild(ix).gameObject.renderer.material = Night_Material;
			}
		}
			LightsOn=true;
	}
	
	public virtual void SetPortDay(){
		if(PortLights!=null)					{	PortLights.SetActiveRecursively(false);}
		if(PortGlasses!=null)	{
			for(int ix=0; ix<PortGlasses.childCount;ix++){
				PortGlasses.GetChild(ix).gameObject.renderer.material = Day_Material;
			}
		}
			LightsOn=false;
	}
	/// <summary>
	/// Turns the lights on without touching the glass materials or LightsOn.
	/// </summary>
	public virtual void SetPortLights(){
		if(PortLights==null)									{ return; }
		PortLights.SetActiveRecursively(true);
	}
	
//=============================================	
	public virtual void Main () {
	}
}
