using UnityEngine;

/// <summary>
/// A car's lives.
/// </summary>
public class CarLife : MonoBehaviour {

	public float Lifes = 100;
}
