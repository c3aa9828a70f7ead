/*
 * Fails the current quest when the character or car on this object runs out of lives. It then
 * hides its map mark and switches itself off so the failure is reported once. The end of any quest
 * removes the component.
 */
using UnityEngine;

public class IsDieThenQuestFail : MonoBehaviour {

	CharLife charLife;
	CarLife carLife;
	IndicateObjOnMap indicateObjOnMap;

	void Awake()
	{
		charLife = GetComponent<CharLife>();
		carLife = GetComponent<CarLife>();
		indicateObjOnMap = GetComponent<IndicateObjOnMap>();
	}

	void Update () 
	{
		if (charLife && charLife.lifes <= 0) 
		{
			GTAQuestSystem.inst.GetCurrentQuest().Completed (false);

			if (indicateObjOnMap)
				indicateObjOnMap.enabled = false;

			enabled = false;
		}

		if (carLife && carLife.Lifes <= 0) {
			GTAQuestSystem.inst.GetCurrentQuest().Completed(false);

			if(indicateObjOnMap)
				indicateObjOnMap.enabled = false;

			enabled = false;
		}
	}

	void OnEnable()
	{
		GTAQuestSystem.OnQuestCompleted += QuestComplete;
	}

	void OnDisable()
	{
		// Delete indocator
		if (indicateObjOnMap)
			indicateObjOnMap.enabled = false;

		GTAQuestSystem.OnQuestCompleted -= QuestComplete;
	}

	void QuestComplete(bool result)
	{
		// Removes only this component; the object stays.
		Destroy (this);
	}
}
