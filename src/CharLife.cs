using UnityEngine;

/// <summary>
/// A character's lives.
/// </summary>
public class CharLife : MonoBehaviour {

	public float lifes = 100;

	/// <summary>
	/// The int argument's meaning is not known here; it is kept in the signature and unused.
	/// </summary>
	public void SetDamage(float damage, int type)
	{
		lifes -= damage;
	}
}
