/*
 * Completes the parent quest once the player has picked up CountSearch of the listed items by
 * coming within 1.5 units of each one.
 */
using UnityEngine;
using System.Collections.Generic;

public class SearchItems : MonoBehaviour {

	public int CountSearch;
	int SuccessSearch;

	public List<Transform> items = new List<Transform>();

	#region Stage 1
	CharLife passenger_charLige;
	CarLife passenger_Car;
	Transform tr_playerCar, tr_passenger;
	AIChar botAIChar;
	#endregion

	void OnEnable()
	{
	}

	void OnDisable()
	{
	}

	// Update is called once per frame
	void Update () 
	{
		foreach (Transform cur_item in items) 
		{			
			if (cur_item != null && Vector3.Distance (cur_item.position, CharParameters.inst.gameObject.transform.position) <= 1.5f) 
			{
				// Destroyed items compare equal to null in Unity, so each is counted once and then
				// skipped; e.g. CountSearch 3 with five items needs any three of them.
				SuccessSearch++;
				Destroy (cur_item.gameObject);
			}
		}

		if (SuccessSearch >= CountSearch)
		{			
			GetComponentInParent<BaseQuest> ().Completed (true);
		}
	}

	void ActiveSubQuest()
	{
		
	}

	void GetOutPassenger()
	{
		
	}

	void OnGetInTheCar(CharLife charLife, CarLife carLife)
	{
	}

	void OnGetOutTheCar(CharLife charLife, CarLife carLife)
	{
	}

	void OnQuestComplate(bool state)
	{
		if (state) {
		}
	}
}
