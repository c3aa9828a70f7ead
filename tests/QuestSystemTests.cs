/*
 * These tests drive the quest system's offer cycle and what quest endings do. Build sets up the
 * story quests. An offer comes roughly every 12 seconds: none by 11 s, one by 12.5 s. AcceptQuest
 * makes a live copy, and its Completed call raises the ending recorded in results. PlayerPrefs
 * carry the story index CurQuest, gold, XP and achievements, so they show what each ending paid or
 * advanced.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static ExampleScene;
using Object = UnityEngine.Object;

/// <summary>Jobs 1, 2, 9 and 10: offers, the quest's run and rewards, and what quest endings do.</summary>
public class QuestSystemTests : SceneTest
{
	[Fact]
	public void StoryQuestsAreOfferedInSavedOrderThenRandomOnes()
	{
		BaseQuest first = Quest("First"), second = Quest("Second"), random = Quest("Random");
		// A saved CurQuest of 1 skips the first story quest, so the second is the one offered.
		PlayerPrefs.SetInt("CurQuest", 1);
		GTAQuestSystem system = Build(first, second);
		system.randomQuests = new[] { random };
		Run(11);
		// == goes through UnityEngine.Object's equality, which Assert.Null would bypass.
		Assert.True(system.GetCurrentQuest() == null);
		Run(1.5f);
		Assert.Same(second, system.GetCurrentQuest());
		Assert.Equal("Second", GTAQuestSystem.curQuestName);

		GTAQuestSystem.AcceptQuest();
		BaseQuest live = system.GetCurrentQuest();
		// Accepting makes a live copy, not the prefab, and that copy is active in the scene.
		Assert.NotSame(second, live);
		Assert.True(live.gameObject.activeInHierarchy);
		live.Completed(true);
		// Success moves CurQuest to 2. With both story quests done, the next offer comes from the
		// random list.
		Run(12.5f);
		Assert.Equal(2, PlayerPrefs.GetInt("CurQuest"));
		Assert.Same(random, system.GetCurrentQuest());
	}

	[Fact]
	public void DeclinedOfferIsDroppedAndTheNextComesAnIntervalLater()
	{
		BaseQuest quest = Quest("Story");
		GTAQuestSystem system = Build(quest);
		Run(12.5f);
		GTAQuestSystem.DeclineQuest();
		// Declining restarts the wait, so 11.5 s later nothing is offered and 12.5 s later the
		// same story quest is offered again.
		Run(11.5f);
		Assert.True(system.GetCurrentQuest() == null);
		Run(1);
		Assert.Same(quest, system.GetCurrentQuest());
	}

	[Fact]
	public void QuestFailsWhenItsTimeRunsOutUnlessItWasMadeWithNone()
	{
		BaseQuest prefab = Quest("Timed");
		prefab.time = 2;
		BaseQuest live = Play(prefab);
		Run(1);
		Assert.Empty(results);
		Run(1);
		Assert.Equal(new[] { false }, results);
		Assert.False(live);

		// The failed story quest is offered again. With time 0 it never runs out, so 200 s add no
		// second ending.
		prefab.time = 0;
		Run(12.5f);
		GTAQuestSystem.AcceptQuest();
		Run(200);
		Assert.Single(results);
	}

	[Fact]
	public void SuccessPaysRewardsAndShowsTheEndingComicOverTheUserPanel()
	{
		BaseQuest prefab = Quest("Rewarded");
		prefab.gold = 30;
		prefab.xp = 20;
		GameObject comic = Prefab("Comic", typeof(RectTransform));
		// The comic prefab is given scale 2 and offsetMax (5,5) so the checks below show that the
		// shown copy is reset to scale one and stretched to fill the user panel.
		comic.transform.localScale = new Vector3(2, 2, 2);
		comic.GetComponent<RectTransform>().offsetMax = new Vector2 { x = 5, y = 5 };
		prefab.endingComix = comic.transform;
		Play(prefab).Completed(true);
		Run(0.1f);

		Assert.Equal(new[] { true }, results);
		Assert.Equal(30, PlayerPrefs.GetInt("Gold"));
		Assert.Equal(20, PlayerPrefs.GetInt("XP"));
		// The XP reward also goes into the score achievement, and the completed-quest achievement
		// counts 1.
		Assert.Equal(20, PlayerPrefs.GetInt("Achievement achiv_8000_score"));
		Assert.Equal(1, PlayerPrefs.GetInt("Achievement Quest completed"));
		var shown = GameMenu.Instance.userPanel.transform.GetChild(0).GetComponent<RectTransform>();
		Assert.Equal("Comic(Clone)", shown.name);
		Assert.Equal(Vector3.one, shown.localScale);
		Assert.Equal(Vector2.zero, shown.offsetMax);
	}

	[Fact]
	public void FailedQuestPaysNothing()
	{
		BaseQuest prefab = Quest("Unpaid");
		prefab.gold = 30;
		Play(prefab).Completed(false);
		Run(0.1f);
		Assert.Equal(new[] { false }, results);
		Assert.Equal(0, PlayerPrefs.GetInt("Gold"));
		// A failure leaves both gold and the story index untouched.
		Assert.Equal(0, PlayerPrefs.GetInt("CurQuest"));
	}

	[Fact]
	public void QuestFailsOnceWhenItsCharacterDiesAndEveryWatcherGoes()
	{
		// The car's watcher does not fail the quest. It is only expected to lose its
		// IsDieThenQuestFail when the quest ends, while the car itself stays.
		GameObject car = Make("Car", null, typeof(CarLife), typeof(IsDieThenQuestFail));
		Play(Quest("Escort", typeof(CharLife), typeof(IsDieThenQuestFail)));
		Object.FindObjectsOfType<CharLife>().Single(c => c.GetComponent<IsDieThenQuestFail>()).lifes = 0;
		Run(1);
		Assert.Equal(new[] { false }, results);
		Assert.True(car);
		Assert.Null(car.GetComponent<IsDieThenQuestFail>());
	}

	[Fact]
	public void QuestFailsWhenItsCarIsDestroyed()
	{
		Play(Quest("Convoy", typeof(CarLife), typeof(IsDieThenQuestFail)));
		Find<CarLife>().Lifes = 0;
		Run(1);
		Assert.Equal(new[] { false }, results);
	}

	[Fact]
	public void QuestBoundObjectGoesWithAnyEnding()
	{
		// An object with IsQuestCompleteThenDestroyGO is removed on a failed ending as well as a
		// successful one.
		GameObject bound = Make("Barrier", null, typeof(IsQuestCompleteThenDestroyGO));
		Play(Quest("Bound")).Completed(false);
		Run(0.1f);
		Assert.False(bound);
	}
}
