using UnityEngine;

/// <summary>
/// Camera 7, which Cameras.SelectCamera switches with the others; the game never selects it.
/// </summary>
[System.Serializable]
public class CameraFollowCharacter : MonoBehaviour
{
}
