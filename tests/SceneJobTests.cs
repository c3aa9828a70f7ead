/*
 * These tests cover scene helpers that run beside quests: the cinema prompt, minimap marks, damage
 * areas, cutscenes, the intro comic and the bobbing arrow. Each one builds its objects with Make
 * or a helper, advances the clock with Run, and reads the result from the scene. The player, the
 * music source and the user panel come from Build and show what a helper changed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static ExampleScene;
using Object = UnityEngine.Object;

/// <summary>Jobs 8 and 11 to 15: the cinema, the minimap, damage, cutscenes, the comic and the arrow.</summary>
public class SceneJobTests : SceneTest
{
	[Fact]
	public void ViewingTheCinemaPromptCompletesTheQuestAndThePromptWaitsOutItsCooldown()
	{
		GTAQuestSystem system = Build(Quest("Cinema", typeof(CinimaJob)));
		GameObject cinema = Make("Cinema", null, typeof(CinimaTrigger), typeof(BoxCollider));
		cinema.transform.position = new Vector3(-10, 0, 0);
		cinema.GetComponent<BoxCollider>().isTrigger = true;
		Run(12.5f);
		GTAQuestSystem.AcceptQuest();
		// Entering the cinema trigger at x -10 brings up the prompt. Viewing it completes the
		// accepted CinimaJob quest with success and removes the prompt.
		MovePlayer(-10, 0);
		Run(0.2f);
		Find<UICinimaMessage>().ViewCinima();
		Run(0.1f);
		Assert.Equal(new[] { true }, results);
		Assert.Null(Find<UICinimaMessage>());

		// Leaving and coming back within about 2 s shows no prompt, but after about 30 s more it
		// shows again, so the cooldown lies between those.
		MovePlayer(0, 0);
		Run(1);
		MovePlayer(-10, 0);
		Run(1);
		Assert.Null(Find<UICinimaMessage>());
		MovePlayer(0, 0);
		Run(28);
		MovePlayer(-10, 0);
		Run(0.2f);
		Assert.NotNull(Find<UICinimaMessage>());
	}

	[Fact]
	public void IndicatorsClaimFreeMarksAndFreeThemWhenDisabledOrDestroyed()
	{
		Build();
		var objects = new IndicateObjOnMap[4];
		for (int i = 0; i < 4; i++)
		{
			objects[i] = Make("Target", null, typeof(IndicateObjOnMap)).GetComponent<IndicateObjOnMap>();
			// The targets sit at (i,0,1), so after a frame the mark for target 1 is expected 50
			// units straight above it, at (1,50,1).
			objects[i].transform.position = new Vector3(i, 0, 1);
		}
		// The fourth target starts with no mark and only gets one after target 0 gives up its own.
		Assert.Null(objects[3].Mark);
		Run(0.1f);
		Assert.Equal(new Vector3(1, 50, 1), objects[1].Mark.transform.position);

		MiniMapMark mark = objects[0].Mark;
		objects[0].enabled = false;
		Assert.Null(mark.target);
		objects[3].enabled = false;
		// Re-enabling makes the indicator claim the mark that target 0 just freed.
		objects[3].enabled = true;
		Assert.Same(objects[3].transform, mark.target);
		Object.Destroy(objects[3].gameObject);
		// A destroyed indicator frees its mark after a frame has run.
		Run(0.1f);
		Assert.Null(mark.target);
	}

	[Fact]
	public void DamageAreaTakesLivesEverySecondFromWhoIsInside()
	{
		Build();
		GameObject area = Make("Fire", null, typeof(DamageArea), typeof(BoxCollider));
		area.GetComponent<DamageArea>().damage = 10;
		area.GetComponent<BoxCollider>().isTrigger = true;
		CharLife life = Player.GetComponent<CharLife>();
		Run(1);
		// The InRange bounds leave room for where a once-a-second hit falls between frames. After
		// the player steps out to (5,0) at most about one more hit lands.
		Assert.InRange(life.lifes, 90, 92);
		MovePlayer(5, 0);
		Run(1);
		Assert.InRange(life.lifes, 89, 91);
	}

	/// <summary>
	/// Builds a cutscene with a player marker at (7,0,7), a kept car, a plain extra child and a
	/// QuestUI prefab, ending after timeLife seconds.
	/// </summary>
	static CatSceneLife Cutscene(float timeLife)
	{
		GameObject scene = Make("Cutscene", null);
		Make("Marker", scene.transform, typeof(PlayerPosMarker)).transform.position = new Vector3(7, 0, 7);
		Make("Car", scene.transform, typeof(DontDestroyCatSceneObject));
		Make("Extra", scene.transform);
		var life = scene.AddComponent<CatSceneLife>();
		life.timeLife = timeLife;
		life.QuestUI = Prefab("QuestUI", typeof(RectTransform));
		return life;
	}

	[Fact]
	public void CutsceneHidesThePlayerAndGivesHimBackAtTheMarker()
	{
		Build();
		Cutscene(5);
		AudioSource music = Find<AudioSource>();
		Run(1);
		Assert.False(GameMenu.Instance.userPanel.activeSelf);
		Assert.False(music.enabled);
		Assert.False(Player.activeSelf);
		Assert.Equal("QuestUI(Clone)", GameObject.Find("QuestPanel").transform.GetChild(0).name);

		// After 5.5 s in all the 5 s cutscene is over. Everything hidden is back, the player
		// stands on the marker, and the scene is gone except the car, which is detached and kept.
		Run(4.5f);
		Assert.True(GameMenu.Instance.userPanel.activeSelf);
		Assert.True(music.enabled);
		Assert.True(Player.activeSelf);
		Assert.Equal(new Vector3(7, 0, 7), Player.transform.position);
		Assert.Null(GameObject.Find("QuestUI(Clone)"));
		Assert.Null(GameObject.Find("Extra"));
		Assert.Null(GameObject.Find("Car").transform.parent);
	}

	[Fact]
	public void CutsceneWithNegativeTimeEndsAtOnceAndLeavesThePlayer()
	{
		Build();
		// A negative time ends the cutscene at once. The car is still kept, but the player is not
		// moved to the marker.
		Cutscene(-1);
		Run(0.2f);
		Assert.Null(GameObject.Find("Cutscene"));
		Assert.NotNull(GameObject.Find("Car"));
		Assert.True(Player.activeSelf);
		Assert.Equal(Vector3.zero, Player.transform.position);
	}

	static GameObject Comic(Sprite[] pages)
	{
		GameObject comic = Make("Comix", null);
		// The comic starts inactive, and its shower is expected to bring it up when the game
		// starts.
		comic.SetActive(false);
		var script = comic.AddComponent<ComixScript>();
		script.comixImage = Make("Image", comic.transform, typeof(Image)).GetComponent<Image>();
		script.comixText = Make("Text", comic.transform, typeof(Text)).GetComponent<Text>();
		script.comixSprites = pages;
		// The first text is a localization key and the second is a key with no entry.
		script.comixTexts = new[] { "comix_page_1", "no_such_key" };
		Make("ComixShower", null, typeof(ComixShower)).GetComponent<ComixShower>().comix = comic;
		return comic;
	}

	[Fact]
	public void IntroComicPausesTheGameForItsPagesOnce()
	{
		Build();
		Sprite[] pages = { new Sprite(), new Sprite() };
		GameObject comic = Comic(pages);
		AudioSource music = Find<AudioSource>();
		Run(0.2f);
		// While the comic is up, time is frozen and the music stopped. The first page's key is
		// shown translated.
		Assert.Equal(0, Time.timeScale);
		Assert.False(music.isPlaying);
		Assert.Same(pages[0], comic.GetComponentInChildren<Image>().sprite);
		Assert.Equal("A quiet night in the city.", comic.GetComponentInChildren<Text>().text);

		Host.Click();
		Run(0.1f);
		Assert.Same(pages[1], comic.GetComponentInChildren<Image>().sprite);
		// A key with no entry is shown as it stands.
		Assert.Equal("no_such_key", comic.GetComponentInChildren<Text>().text);
		Host.Click();
		Run(0.1f);
		// Clicking past the last page destroys the comic and brings back time and music.
		Assert.False(comic);
		Assert.Equal(1, Time.timeScale);
		Assert.True(music.isPlaying);

		// A second comic set up later is destroyed without pausing, so the intro is shown only
		// once.
		GameObject again = Comic(pages);
		Run(0.2f);
		Assert.False(again);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ArrowBobsAroundItsStartHeightSpinningEachWay()
	{
		GameObject arrow = Make("Arrow", null);
		Transform child = Make("Mesh", arrow.transform).transform;
		child.localPosition = new Vector3(0, 2, 0);
		var animation = arrow.AddComponent<ArrowAnimation>();
		animation.distanceVertical = 1;
		animation.speedVertical = 2;
		animation.deltaRotate = new Vector3(0, 90, 0);
		Vector3 forward = new Vector3(0, 0, 1);
		Run(0.5f);
		// At 0.5 s the mesh is at the bottom of its swing, 1 unit below its start height of 2, and
		// facing -x.
		Assert.Equal(1, child.localPosition.y, 3);
		Assert.True((child.rotation * forward).x < -0.5f);
		Run(0.9f);
		// By 1.4 s it is above the start height, between 2.5 and 3, and has spun the other way to
		// face +x.
		Assert.InRange(child.localPosition.y, 2.5f, 3);
		Assert.True((child.rotation * forward).x > 0.5f);
	}
}
