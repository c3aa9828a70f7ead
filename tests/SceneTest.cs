using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene and records every quest ending.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected readonly List<bool> results = new List<bool>();

	protected SceneTest()
	{
		Host.Reset();
		GTAQuestSystem.OnQuestCompleted += results.Add;
	}

	public void Dispose() { GTAQuestSystem.OnQuestCompleted -= results.Add; }

	/// <summary>Builds the example's scene with the quest, waits for the offer and accepts it.</summary>
	protected static BaseQuest Play(BaseQuest quest)
	{
		GTAQuestSystem system = ExampleScene.Build(quest);
		ExampleScene.Run(12.5f);
		Assert.Same(quest, system.GetCurrentQuest());
		GTAQuestSystem.AcceptQuest();
		ExampleScene.Run(0.5f);
		return system.GetCurrentQuest();
	}

	protected static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

	protected static void MovePlayer(float x, float z) { ExampleScene.Player.transform.position = new Vector3(x, 0, z); }

	protected static GameObject Prefab(string name, params Type[] components)
	{
		return Host.MakePrefab(ExampleScene.Make(name, null, components));
	}

	protected static Transform Child(BaseQuest quest, string name, float x, float z)
	{
		Transform t = ExampleScene.Make(name, quest.transform).transform;
		t.position = new Vector3(x, 0, z);
		return t;
	}
}
