using UnityEngine;

/// <summary>
/// The high-score keeper of the game scene. Simulation.Awake finds it as HighScore_inst; nothing in
/// the game calls on it yet.
/// </summary>
[System.Serializable]
public class HighScore : MonoBehaviour
{
}
