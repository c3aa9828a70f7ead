/*
 * Runs a rescue quest on the positions entry at indexPosition. OnEnable spawns a thief with a map
 * marker at its startPosition. Once the thief is missing or dead, Update spawns the woman at
 * endPosition, marks her instead of the thief and switches to GO_TO_WOMAN. The parent BaseQuest
 * fails if the woman dies, and succeeds when the player comes within 1 unit of endPosition, which
 * also removes her.
 */
using UnityEngine;

public class QuestThief : MonoBehaviour
{
	[System.Serializable]
	public class DataPositions
	{
		public GameObject startPosition;
		public GameObject endPosition;
	}

	public DataPositions[] positions;

	private int indexPosition = 0;

	public enum STAGE_QUEST
	{
		NONE,
		GO_TO_THIEF,
		GO_TO_WOMAN,
	};

	public GameObject prefabThiefs;
	public GameObject prefabWoman;

	STAGE_QUEST stageQuest = STAGE_QUEST.NONE;

	CharLife thief_charLige;
	CharLife woman_charLige;
	CarLife passenger_Car;
	Transform tr_playerCar;
	Transform tr_woman;
	Transform tr_thiefs;
	Transform tr_passenger;

	AIChar botAIChar_thief;
	AIChar botAIChar_woman;

	void OnEnable()
	{
		GTAQuestSystem.OnQuestCompleted += OnQuestComplate;
		ActiveSubQuest();
	}

	void OnDisable()
	{
		GTAQuestSystem.OnQuestCompleted -= OnQuestComplate;
	}

	void Update()
	{
		// The thief is checked every frame; the woman is spawned only once, because woman_charLige
		// is set afterwards.
		if (thief_charLige == null || thief_charLige.lifes <= 0) {
			if (woman_charLige == null) {
				Vector3 w_pos = positions [indexPosition].endPosition.transform.position;
				GameObject w = Instantiate (prefabWoman);
				w.transform.position = w_pos;
				w.AddComponent<IndicateObjOnMap> ();
				woman_charLige = w.GetComponent<CharLife> ();
				tr_woman = w.transform;
				botAIChar_woman = w.GetComponent<AIChar> ();

				// The thief may already be destroyed, so its marker is looked up only when
				// tr_thiefs still exists.
				IndicateObjOnMap o_t = tr_thiefs ? tr_thiefs.GetComponent<IndicateObjOnMap> () : null;
				if (o_t) {
					o_t.enabled = false;
					DestroyImmediate (o_t);
				}

				stageQuest = STAGE_QUEST.GO_TO_WOMAN;
				return;
			}
		}

		if (woman_charLige != null && woman_charLige.lifes <= 0) {
			transform.GetComponentInParent<BaseQuest> ().Completed (false);
			return;
		}

		if (stageQuest == STAGE_QUEST.GO_TO_WOMAN) {
			// Each frame the woman is held in place by targeting her own position and clearing her
			// attack target.
			botAIChar_woman.SetTarget(botAIChar_woman.transform.position);
			botAIChar_woman.target_for_attake = null;

			// The distance is measured to endPosition, not to the woman, and must be at most 1
			// unit.
			if (Vector3.Distance (positions[indexPosition].endPosition.transform.position, CharParameters.inst.gameObject.transform.position) <= 1) {
				IndicateObjOnMap o = tr_woman.GetComponent<IndicateObjOnMap> ();
				if (o) {
					o.enabled = false;
					DestroyImmediate (o);
				}
				transform.GetComponentInParent<BaseQuest> ().Completed (true);
				Destroy (tr_woman.gameObject);
			}
		}
	}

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
	}
}
