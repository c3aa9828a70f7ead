/*
 * Runs a kill-the-thief quest. On enable it spawns the thief prefab at a configured start position
 * with a minimap marker. Each frame it checks the thief's CharLife, and once that is missing or
 * out of lives, it removes the marker and completes the parent BaseQuest with success.
 */
using UnityEngine;

public class QuestThiefKill : MonoBehaviour {

	public DataPositions[] positions;
	/// <summary>
	/// Not assigned here, so the first entry of positions is used.
	/// </summary>
	int indexPosition;

	public GameObject prefabThiefs;

	public enum STAGE_QUEST 
	{
		NONE = 0,
		GO_TO_THIEF = 1,
		GO_TO_WOMAN = 2
	}
	STAGE_QUEST stageQuest;

	#region Stage 1
	CharLife thief_charLige;
	CharLife woman_charLige;
	CarLife passenger_Car;
	Transform tr_playerCar, tr_woman, tr_thiefs, tr_passenger;
	AIChar botAIChar_thief, botAIChar_woman;
	#endregion

	[System.Serializable]
	public class DataPositions
	{
		public GameObject startPosition;
		public GameObject endPosition;
	}

	void OnEnable()
	{
		GTAQuestSystem.OnQuestCompleted += OnQuestComplate;
		ActiveSubQuest ();
	}

	void OnDisable()
	{
		GTAQuestSystem.OnQuestCompleted -= OnQuestComplate;
	}

	// Update is called once per frame
	void Update () {

		// A thief prefab without CharLife leaves this null, so the quest succeeds on the first
		// frame.
		if (thief_charLige == null || thief_charLige.lifes <= 0)
		{
			// Delete indocator thief
			IndicateObjOnMap indicateMark = tr_thiefs ? tr_thiefs.GetComponent<IndicateObjOnMap> () : null;

			if (indicateMark) 
			{
				// Disabling first runs the marker's OnDisable, which frees its minimap mark.
				indicateMark.enabled = false;
				DestroyImmediate (indicateMark);
			}

			stageQuest = STAGE_QUEST.GO_TO_WOMAN;
			GetComponentInParent<BaseQuest> ().Completed (true);
		} 

		if (stageQuest == STAGE_QUEST.GO_TO_THIEF) {
		}
		if (stageQuest == STAGE_QUEST.GO_TO_WOMAN) {
		}
	}

	#region ActiveSubQuest

	void ActiveSubQuest()
	{
		stageQuest = STAGE_QUEST.GO_TO_THIEF;

		Vector3 pos_thief = positions [indexPosition].startPosition.transform.position;

		GameObject inst_thiefs = Instantiate (prefabThiefs);
		inst_thiefs.transform.position = pos_thief;
		inst_thiefs.AddComponent<IndicateObjOnMap> ();

		thief_charLige = inst_thiefs.GetComponent<CharLife> ();
		tr_thiefs = inst_thiefs.transform;
		botAIChar_thief = inst_thiefs.GetComponent<AIChar> ();
	}
	#endregion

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
		if (state) 
		{
		}
	}
}
