/*
 * Offers, starts and closes quests in a loop. When no quest is held, Update waits questInterval
 * seconds, and then PreperQuest picks a quest prefab by the saved PlayerPrefs progress. It copies
 * that quest's fields into static values for display and raises OnQuestAvaibaile. AcceptQuest
 * spawns a copy and raises OnQuestStarted. Each BaseQuest reports its end to QuestCompletedInter,
 * which advances progress on success, restarts the wait and raises OnQuestCompleted. Once the
 * spawned copy is destroyed, curQuest reads as null to Unity and the wait begins again.
 */
using UnityEngine;

public class GTAQuestSystem : MonoBehaviour {

	public static event System.Action OnQuestAvaibaile;
	public static event System.Action OnQuestStarted;
	public static event System.Action<bool> OnQuestCompleted;

	public BaseQuest[] quests;
	public BaseQuest[] randomQuests;
	public float questInterval = 12;
	public static float curQuestTime;
	public static int curQuestEnemies;
	public static string curQuestName = string.Empty;
	public static string curQuestDescr = string.Empty;
	public static string curQuestEndingText = string.Empty;
	public static int curGoldAd;
	public static int curXPAd;
	public static Sprite curQuestIcon;

	/// <summary>
	/// Holds the offered prefab until the quest is accepted, then the spawned copy; while it is
	/// non-null, Update offers nothing new.
	/// </summary>
	BaseQuest curQuest;
	/// <summary>
	/// Set in Start; the static methods go through it, so they need this component to have started.
	/// </summary>
	public static GTAQuestSystem inst;

	static float questTimeStamp;
	static bool questIsReady;

	public static void AcceptQuest ()
	{
		inst.AcceptIter ();
	}

	/// <summary>
	/// Drops the offer; the next one comes questInterval seconds later.
	/// </summary>
	public static void DeclineQuest ()
	{
		inst.curQuest = null;
		questIsReady = false;
		questTimeStamp = Time.time;
	}

	/// <summary>
	/// Cutscenes switch the player off while they play.
	/// </summary>
	public void PlayerSwitchOff ()
	{
		CharParameters.inst.gameObject.SetActive (false);
	}

	public void PlayerSwitchOnInPos (Transform pos)
	{
		CharParameters.inst.gameObject.SetActive (true);
		if (pos) {
			CharParameters.inst.transform.position = pos.position;
			CharParameters.inst.transform.rotation = pos.rotation;
		}
	}

	void Start() 
	{
		inst = this;
		questTimeStamp = Time.time;
		questIsReady = false;
	}

	void Update() 
	{
		if (curQuest)
		{
			curQuestTime = curQuest.time;
			curQuestEnemies = curQuest.enames;
		} 
		else 
		{
			if (!questIsReady && Time.time > questTimeStamp + questInterval)
				PreperQuest ();
		}
	}

	void AcceptIter ()  
	{
		// Replaces the prefab reference with the spawned copy, which needs PreperQuest to have set
		// curQuest first.
		curQuest = Instantiate (curQuest.transform, Vector3.zero, new Quaternion ()).GetComponent<BaseQuest> ();

		if (OnQuestStarted != null)
			OnQuestStarted ();
	}

	public BaseQuest GetCurrentQuest()
	{
		return curQuest;
	}

	public int GetProgerss()
	{
		return PlayerPrefs.GetInt ("CurQuest");
	}

	public void QuestCompletedInter(bool result)
	{
		if (result) {
			// Progress only advances on success, so a failed story quest at the same index is
			// offered again.
			PlayerPrefs.SetInt ("CurQuest", PlayerPrefs.GetInt ("CurQuest") + 1);
			AchievementsManager.AddProgress ("Quest completed", 1);
			AchievementsManager.AddProgress ("Beginner crime fighter", 1);
			AchievementsManager.AddProgress ("Ambitious hero", 1);
			AchievementsManager.AddProgress ("Chief superhero", 1);
			AchievementsManager.AddProgress ("Mankind savior", 1);
		}
		questTimeStamp = Time.time;
		questIsReady = false;

		if (OnQuestCompleted != null)
			OnQuestCompleted (result);
	}

	void PreperQuest()
	{
		questTimeStamp = Time.time;

		int progress = PlayerPrefs.GetInt("CurQuest");

		// E.g. with three story quests, saved progress 3 is past the last index 2, so a random
		// quest is chosen if any exist. Otherwise the checks below return, and the attempt repeats
		// after another interval because the time stamp was already reset.
		if (progress > quests.Length-1 && randomQuests != null && randomQuests.Length > 0) 
		{
			curQuest = randomQuests[Random.Range(0, randomQuests.Length)];
			curQuestName = curQuest.name;
			curQuestDescr = curQuest.descr;
			curQuestEndingText = curQuest.ending_text;
			curQuestTime = curQuest.time;
			curQuestEnemies = curQuest.enames;
			curQuestIcon = curQuest.icon;
			curGoldAd = curQuest.gold;
			curXPAd = curQuest.xp;
			questIsReady = true;

			if (OnQuestAvaibaile != null)
				OnQuestAvaibaile ();
		} 
		else {
			if (quests == null)
				return;

			if (progress < 0 || progress > quests.Length - 1)
				return;

			if (quests [progress] == null)
				return;

			curQuest = quests [progress];
			curQuestName = quests [progress].name;
			curQuestDescr = quests [progress].descr;
			curQuestEndingText = quests [progress].ending_text;
			curQuestTime = quests [progress].time;
			curQuestEnemies = quests [progress].enames;
			curQuestIcon = quests [progress].icon;
			curGoldAd = quests [progress].gold;
			curXPAd = quests [progress].xp;

			questIsReady = true;

			if (OnQuestAvaibaile != null)
				OnQuestAvaibaile ();
		}
	}
}
