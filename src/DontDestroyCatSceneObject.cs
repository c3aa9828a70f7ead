using UnityEngine;

/// <summary>
/// Marks a cutscene child that stays in the scene when the cutscene ends.
/// </summary>
public class DontDestroyCatSceneObject : MonoBehaviour {
}
