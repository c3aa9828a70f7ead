using UnityEngine;

/// <summary>
/// A character that, while enabled, walks towards its target at SpeedCharacter units a second.
/// </summary>
public class AIChar : MonoBehaviour {

	public float SpeedCharacter = 1;
	public Transform target_for_attake;

	Vector3? target;

	public void SetTarget(Vector3 position)
	{
		target = position;
	}

	void Update()
	{
		if (target.HasValue)
			transform.position = Vector3.MoveTowards (transform.position, target.Value, SpeedCharacter * Time.deltaTime);
	}
}
