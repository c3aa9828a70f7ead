/*
 * Deals damage per second to each CharLife collider staying inside the trigger, scaled by frame
 * time.
 */
using UnityEngine;

public class DamageArea : MonoBehaviour
{
	public float damage;

	void OnTriggerStay(Collider col)
	{
		CharLife charLife = col.GetComponent<CharLife>();
		if(charLife)
			charLife.SetDamage(damage * Time.deltaTime, 1);
	}
}
