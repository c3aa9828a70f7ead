/*
 * Holds one quest's text, time limit and rewards, and ends the quest. A positive starting time
 * counts down and reports failure when it runs out. Completed reports the result to GTAQuestSystem
 * and, on success, grants gold, XP and achievement progress, and shows the optional ending comic
 * inside the game menu's user panel.
 */
using UnityEngine;

public class BaseQuest : MonoBehaviour {

	public string name = "test";
	public string descr = "test";
	public string ending_text = "test";
	public float time = 100;
	public int enames = 0;
	public int gold = 0;
	public int xp = 0;
	float startTime;
	public Sprite icon;

	public Transform endingComix;

	void Start()
	{
		startTime = time;
	}

	void Update () {
		// A starting time of zero or less means no time limit.
		if (startTime > 0) {
			time -= Time.deltaTime;

			if (time < 0) {
				GTAQuestSystem.inst.QuestCompletedInter (false);
				Destroy (this.gameObject);
			}
		}
	}

	public void Completed(bool result)
	{
		GTAQuestSystem.inst.QuestCompletedInter (result);
		// Destroy waits until the end of the frame, so the reward code below still runs.
		Destroy (this.gameObject);

		if (result) 
		{
			AchievementsManager.AddGold (gold);

			if (xp > 0) {
				AchievementsManager.AddXP (xp);
				AchievementsManager.AddProgress ("achiv_1000_score", xp);
				AchievementsManager.AddProgress ("achiv_2000_score", xp);
				AchievementsManager.AddProgress ("achiv_4000_score", xp);
				AchievementsManager.AddProgress ("achiv_8000_score", xp);
			}

			// Ending comix
			if (endingComix) 
			{
				Transform inst_endComix = Instantiate (endingComix);
				inst_endComix.SetParent (GameMenu.Instance.userPanel.transform);
				inst_endComix.GetComponent<RectTransform> ().localScale = Vector3.one;
				inst_endComix.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
				inst_endComix.GetComponent<RectTransform> ().offsetMin = Vector2.zero;
			}
		}
	}

	void Work()
	{
		
	}
}
