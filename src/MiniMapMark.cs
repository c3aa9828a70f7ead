using UnityEngine;

/// <summary>
/// A minimap mark; while it has a target it stands over it, at its own height.
/// </summary>
public class MiniMapMark : MonoBehaviour {

	public Transform target;

	void Update()
	{
		if (target) {
			Vector3 pos = target.position;
			pos.y = transform.position.y;
			transform.position = pos;
		}
	}
}
