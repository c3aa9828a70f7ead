using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// The start: does Unity's part, building the scene and running its frames, and plays one story
/// quest, holding the position, to its end.
/// </summary>
public static class ExampleScene
{
	public static GameObject Player { get { return CharParameters.inst.gameObject; } }

	public static GameObject Make(string name, Transform parent, params Type[] components)
	{
		var go = new GameObject(name, components.Where(typeof(RectTransform).Equals).ToArray());
		go.transform.SetParent(parent);
		foreach (Type t in components.Where(t => t != typeof(RectTransform)))
			go.AddComponent(t);
		return go;
	}

	/// <summary>
	/// The player, the menu with its user and quest panels, the music, the main camera, three
	/// minimap marks and the quest system with the given story quests.
	/// </summary>
	public static GTAQuestSystem Build(params BaseQuest[] quests)
	{
		Make("Player", null, typeof(CharParameters), typeof(CharLife), typeof(BoxCollider));
		GameObject menu = Make("GameMenu", null, typeof(GameMenu));
		menu.GetComponent<GameMenu>().userPanel = Make("UserPanel", menu.transform, typeof(RectTransform));
		Make("QuestPanel", menu.transform, typeof(RectTransform));
		Make("MMusic", null, typeof(AudioSource)).GetComponent<AudioSource>().Play();
		Make("Main Camera", null, typeof(Camera)).transform.position = new Vector3(0, 10, -10);
		for (int i = 0; i < 3; i++)
			Make("MiniMapMark", null, typeof(MiniMapMark)).transform.position = new Vector3(0, 50, 0);
		var system = Make("GTAQuestSystem", null, typeof(GTAQuestSystem)).GetComponent<GTAQuestSystem>();
		system.quests = quests;
		return system;
	}

	/// <summary>A quest prefab with the given component on a child that the quest's code finds.</summary>
	public static BaseQuest Quest(string name, params Type[] job)
	{
		BaseQuest quest = Host.MakePrefab(Make(name, null, typeof(BaseQuest))).GetComponent<BaseQuest>();
		quest.name = name;
		Make("Job", quest.transform, job);
		return quest;
	}

	/// <summary>Hold the position: a trigger area at (10, 0, 0) with a countdown text beside it.</summary>
	public static BaseQuest HoldQuest(float holdTime)
	{
		BaseQuest quest = Quest("Hold the position", typeof(HoldThePos), typeof(BoxCollider));
		quest.gold = 100;
		quest.xp = 50;
		Transform area = quest.transform.GetChild(0);
		area.position = new Vector3(10, 0, 0);
		area.GetComponent<HoldThePos>().time = holdTime;
		area.GetComponent<BoxCollider>().isTrigger = true;
		area.GetComponent<BoxCollider>().size = new Vector3(4, 4, 4);
		Make("Countdown", quest.transform, typeof(TextMesh));
		return quest;
	}

	/// <summary>Runs frames of a tenth of a second for the given time.</summary>
	public static void Run(float seconds)
	{
		for (float t = 0; t < seconds - 0.001f; t += 0.1f)
			Host.Frame(0.1f);
	}

	static void Main()
	{
		bool offered = false, done = false, result = false;
		GTAQuestSystem.OnQuestAvaibaile += () => offered = true;
		GTAQuestSystem.OnQuestCompleted += r => { done = true; result = r; };
		Build(HoldQuest(3));
		while (!offered)
			Host.Frame(0.1f);
		Console.WriteLine($"{Time.time:F1}s: quest offered: {GTAQuestSystem.curQuestName} ({GTAQuestSystem.curGoldAd} gold, {GTAQuestSystem.curXPAd} XP)");
		GTAQuestSystem.AcceptQuest();
		Run(1);
		Player.transform.position = Object.FindObjectOfType<HoldThePos>().transform.position;
		Console.WriteLine($"{Time.time:F1}s: the player walks into the area at {Player.transform.position}");
		string shown = "";
		while (!done)
		{
			Host.Frame(0.1f);
			TextMesh countdown = Object.FindObjectOfType<TextMesh>();
			if (countdown && countdown.text != shown && countdown.text != "")
				Console.WriteLine($"{Time.time:F1}s: countdown {shown = countdown.text}");
		}
		Console.WriteLine($"{Time.time:F1}s: quest {(result ? "completed" : "failed")}; gold {PlayerPrefs.GetInt("Gold")}, XP {PlayerPrefs.GetInt("XP")}, story progress {PlayerPrefs.GetInt("CurQuest")}");
	}
}
