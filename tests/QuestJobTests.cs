/*
 * Each quest goal is driven through a played scene. A quest prefab gets the goal component and
 * child transforms at chosen spots. Play offers and accepts it, then each test moves the player
 * and advances the clock with Run. The endings land in results. Each test checks the goal's state
 * partway through, such as countdown text, found items, map marks or followers, and then that
 * exactly one ending with the expected outcome was recorded.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;
using static ExampleScene;
using Object = UnityEngine.Object;

/// <summary>Jobs 3 to 7: the quests' own goals.</summary>
public class QuestJobTests : SceneTest
{
	[Fact]
	public void HoldingThePositionCountsDownAndLeavingRestartsIt()
	{
		Play(HoldQuest(3));
		HoldThePos hold = Find<HoldThePos>();
		TextMesh text = Find<TextMesh>();
		MovePlayer(10, 0);
		Run(1.5f);
		Assert.Equal("1", text.text);

		// Stepping well away clears the countdown text and puts the hold time back to its full 3.
		MovePlayer(-20, 0);
		Run(0.5f);
		Assert.Equal("", text.text);
		Assert.Equal(3, hold.time);

		// The hold starts over from 3, so 2.5 s inside is not enough and 3.5 s is, giving exactly
		// one success.
		MovePlayer(10, 0);
		Run(2.5f);
		Assert.Empty(results);
		Run(1);
		Assert.Equal(new[] { true }, results);
	}

	[Fact]
	public void ItemsNearThePlayerAreFoundUntilEnoughCompleteTheQuest()
	{
		// The two items sit at (5,0) and (0,5), and CountSearch 2 means both must be found.
		BaseQuest prefab = Quest("Search", typeof(SearchItems));
		var search = prefab.GetComponentInChildren<SearchItems>();
		search.CountSearch = 2;
		search.items = new List<Transform> { Child(prefab, "Bag", 5, 0), Child(prefab, "Box", 0, 5) };
		Play(prefab);
		// At (5,1) the player is 1 unit from the bag, close enough for it to be found and removed.
		MovePlayer(5, 1);
		Run(0.2f);
		Assert.Null(GameObject.Find("Bag"));
		// At (0,6.6) the box is 1.6 units away and is not found. At (0,6) it is 1 unit away and is
		// found, so the pick-up reach lies between 1 and 1.6.
		MovePlayer(0, 6.6f);
		Run(0.2f);
		Assert.NotNull(GameObject.Find("Box"));
		Assert.Empty(results);
		MovePlayer(0, 6);
		Run(0.2f);
		Assert.Equal(new[] { true }, results);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void KillingTheThiefSucceedsOnce(bool destroyHim)
	{
		BaseQuest prefab = Quest("Thief", typeof(QuestThiefKill));
		var kill = prefab.GetComponentInChildren<QuestThiefKill>();
		kill.prefabThiefs = Prefab("Thief", typeof(CharLife));
		// The thief is expected to spawn on the start child at (20,0,0), carrying a map indicator
		// whose mark follows him.
		kill.positions = new[] { new QuestThiefKill.DataPositions { startPosition = Child(prefab, "Start", 20, 0).gameObject } };
		Play(prefab);
		CharLife thief = Thief();
		Assert.Equal(new Vector3(20, 0, 0), thief.transform.position);
		MiniMapMark mark = thief.GetComponent<IndicateObjOnMap>().Mark;
		Assert.Same(thief.transform, mark.target);

		// Both a destroyed thief and one at zero lives count as killed, and either way the mark
		// lets go of him.
		if (destroyHim)
			Object.Destroy(thief.gameObject);
		else
			thief.lifes = 0;
		Run(1);
		Assert.Equal(new[] { true }, results);
		Assert.Null(mark.target);
	}

	/// <summary>
	/// Single throws unless exactly one non-player CharLife exists, so this also checks that just
	/// one thief was spawned.
	/// </summary>
	static CharLife Thief() { return Object.FindObjectsOfType<CharLife>().Single(c => c.gameObject != Player); }

	/// <summary>
	/// Builds the chase with a thief and a woman prefab, start at (20,0) and end at (-20,0), and
	/// returns the accepted live quest.
	/// </summary>
	static BaseQuest ChaseQuest()
	{
		BaseQuest prefab = Quest("Chase", typeof(QuestThief));
		var chase = prefab.GetComponentInChildren<QuestThief>();
		chase.prefabThiefs = Prefab("Thief", typeof(CharLife));
		chase.prefabWoman = Prefab("Woman", typeof(CharLife), typeof(AIChar));
		chase.positions = new[] { new QuestThief.DataPositions {
			startPosition = Child(prefab, "Start", 20, 0).gameObject, endPosition = Child(prefab, "End", -20, 0).gameObject } };
		return Play(prefab);
	}

	[Fact]
	public void AfterTheThiefTheWomanWaitsAtTheEndUntilThePlayerComes()
	{
		ChaseQuest();
		CharLife thief = Thief();
		Object.Destroy(thief.gameObject);
		Run(2);
		AIChar woman = Find<AIChar>();
		// Once the thief is gone, the woman appears at the end point, and hers is the only mark
		// with a target.
		Assert.Equal(new Vector3(-20, 0, 0), woman.transform.position);
		Assert.Same(woman.transform, woman.GetComponent<IndicateObjOnMap>().Mark.target);
		Assert.Single(Object.FindObjectsOfType<MiniMapMark>(), m => m.target != null);
		Assert.Empty(results);

		// Half a unit from the woman is within reach, so the quest succeeds and she is removed.
		MovePlayer(-20, 0.5f);
		Run(0.2f);
		Assert.Equal(new[] { true }, results);
		Assert.False(woman);
	}

	[Fact]
	public void TheWomanDyingFailsTheChase()
	{
		ChaseQuest();
		// The thief must be dealt with first, so that the woman exists and her death can fail the
		// quest.
		Thief().lifes = 0;
		Run(0.5f);
		Find<AIChar>().GetComponent<CharLife>().lifes = 0;
		Run(0.5f);
		Assert.Equal(new[] { false }, results);
	}

	[Fact]
	public void RescuedPeopleFollowThePlayerOutOfTheBurningBuilding()
	{
		BaseQuest prefab = Quest("Fire", typeof(FireQuestHelper));
		Transform building = prefab.transform.GetChild(0);
		building.position = new Vector3(30, 0, 0);
		// The trigger box is 10 wide around x 30, so it spans x 25 to 35 and both rescued people
		// stand inside it.
		building.GetComponent<BoxCollider>().isTrigger = true;
		building.GetComponent<BoxCollider>().size = new Vector3(10, 4, 10);
		foreach (Vector3 at in new[] { new Vector3(32, 0, 0), new Vector3(33, 0, 2) })
		{
			GameObject npc = Make("NPC", building, typeof(FollowToPlayerNPC), typeof(ThirdPersonCharacter), typeof(BoxCollider));
			npc.transform.position = at;
			npc.GetComponent<FollowToPlayerNPC>().maxFollowRadius = 15;
		}
		Play(prefab);
		FollowToPlayerNPC[] followers = Object.FindObjectsOfType<FollowToPlayerNPC>();
		Run(2);
		// From the origin the followers are 32 or more units away, beyond their 15-unit follow
		// radius, so they stay put.
		Assert.Equal(new Vector3(32, 0, 0), followers[0].transform.position);

		// A brief step inside the building at x 30 starts the rescue. At x 20 both people are then
		// within 15 units.
		MovePlayer(30, 0);
		Run(0.1f);
		MovePlayer(20, 0);
		Run(8);
		// The followers finish one after the other, and the quest succeeds only once the last one
		// is disabled.
		Assert.False(followers[0].enabled);
		Assert.True(followers[1].enabled);
		Assert.Empty(results);
		Run(4);
		Assert.False(followers[1].enabled);
		Assert.Equal(new[] { true }, results);
	}
}
