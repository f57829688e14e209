/*
 * Component holding an animId string for its object, with no behavior.
 */
using UnityEngine;

[System.Serializable]
public class TouristAnimation : MonoBehaviour {

	public string animId;
}
