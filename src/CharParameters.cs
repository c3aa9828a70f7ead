using UnityEngine;

/// <summary>
/// The player's component; inst points at the player.
/// </summary>
public class CharParameters : MonoBehaviour {

	public static CharParameters inst;

	void Awake()
	{
		inst = this;
	}
}
