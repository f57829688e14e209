/*
 * Switches the character between surface and diving looks by toggling the mask, fins, oxygen tank,
 * bubbles and sunglasses. OnEnable and divingOff set the same surface state.
 */
using UnityEngine;

[System.Serializable]
public class HeroAccesories : MonoBehaviour {

	public GameObject mask;
	public GameObject pedilo1;
	public GameObject pedilo2;
	public GameObject oxygene;
	public GameObject bubbles;
	public GameObject sunglasses;
	
	public void OnEnable () {
		mask.SetActiveRecursively(false);
		pedilo1.active = false;
		pedilo2.active = false;
		oxygene.active = false;
		bubbles.active = false;
		sunglasses.SetActiveRecursively(true);
	}

	public void divingOn () {
		mask.SetActiveRecursively(true);
		pedilo1.active = true;
		pedilo2.active = true;
		oxygene.active = true;
		bubbles.active = true;
		sunglasses.SetActiveRecursively(false);
		// The particle system is played after its object is activated, so the bubbles start when
		// the dive begins.
		bubbles.GetComponent<ParticleSystem>().Play();
	}
	
	public void divingOff () {
		mask.SetActiveRecursively(false);
		pedilo1.active = false;
		pedilo2.active = false;
		oxygene.active = false;
		bubbles.active = false;
		sunglasses.SetActiveRecursively(true);
	}
}
