using UnityEngine;

/// <summary>
/// Marks where a cutscene puts the player back.
/// </summary>
public class PlayerPosMarker : MonoBehaviour {
}
