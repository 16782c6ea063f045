// The rules and branches that play rests on.
using UnityEngine;
using Xunit;

public class RuleTests : GameTest
{
	[Fact]
	public void SoundManagerHonoursStoredPrefsAndStaysOneAcrossScenes()
	{
		// The prefs are stored before the title loads, so it finds them at 0 instead of seeding
		// them.
		PlayerPrefs.SetInt("Music", 0);
		PlayerPrefs.SetInt("Sound", 0);
		Load("MainMenu");
		Assert.False(SoundManager.themeSound.audio.isPlaying);
		Assert.False(SoundManager.sound);
		SoundManager first = SoundManager.soundManager;

		Load("WorldSelect");
		Host.Step();
		Assert.Same(first, SoundManager.soundManager);
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), g => g.name == "SoundManager");
		Assert.Equal(25f, first.transform.position.y);
	}

	[Fact]
	public void WorldSelectSumsSavedStarsAndKeepsAnExistingSave()
	{
		// World 1 holds 3 + 19 × 1 = 22 stars and world 2 holds 2, so the total reads 24.
		Save("Worlds", "1,1,0,0,0", "World1", Levels("1=3", 20, "1=1"), "World2", Levels("1=2", 20, "0=0"));
		Load("WorldSelect");

		Assert.Equal("22 / 60", Text(Find("World_1"), 0));
		Assert.Equal("2 / 60", Text(Find("World_2"), 0));
		Assert.Equal("World 2 & 75", Text(Find("World_3"), 0));
		Assert.Equal("24", Get<TextMesh>("TotalStars").text);
		Assert.Equal("1,1,0,0,0", PlayerPrefs.GetString("Worlds"));
	}

	[Theory]
	[InlineData(1, 200, 1)]
	[InlineData(5, -200, 5)]
	[InlineData(5, 380, 5)]
	[InlineData(5, 500, 4)]
	public void SwipeStaysWithinOneToFiveAndDragsSnapToTheNearestWorld(int world, float dx, int expected)
	{
		Save();
		GlobalVariables.activeWorld = world;
		Load("WorldSelect");
		// With 1 as second argument, ±200 cannot take the index outside 1 to 5; with 60, a move of
		// 380 falls back to world 5 while 500 reaches world 4, so the snap point lies between
		// those distances.
		Program.Swipe(dx, dx == 200 || dx == -200 ? 1 : 60);
		Assert.Equal(expected, Get<SlideWorlds>("Worlds").worldIndex);
	}

	[Fact]
	public void PlayWorldIgnoresDragsAndLongHolds()
	{
		Load("WorldSelect");
		GameObject world = Find("World_1");
		// activeWorld is set to 3 first, so a press taken as a tap would change it; one press
		// moves 60 pixels before release, and the other is held for half a second.
		GlobalVariables.activeWorld = 3;
		Host.Press(world, new Vector2(640, 360));
		Host.Step();
		Host.Release(world, new Vector2(700, 360));
		Host.Step();
		Host.Press(world, new Vector2(640, 360));
		Host.Run(0.5f);
		Host.Release(world, new Vector2(640, 360));
		Host.Run(3);

		Assert.Equal(3, GlobalVariables.activeWorld);
		Assert.Equal("WorldSelect", Host.scene);
	}

	[Fact]
	public void LevelPressCancelledByMouseExitLoadsNothing()
	{
		Save();
		Load("LevelSelect");
		GameObject level = Find("Level_1");
		GlobalVariables.activeLevel = 5;
		Host.Press(level, new Vector2(640, 360));
		Host.Step();
		level.SendMessage("OnMouseExit");
		Host.Release(level, new Vector2(640, 360));
		Host.Run(3);

		Assert.Equal(5, GlobalVariables.activeLevel);
		Assert.Equal("LevelSelect", Host.scene);
	}

	[Fact]
	public void LevelGridShrinksOnScreensNarrowerThanOnePointFour()
	{
		Save();
		// 1024 / 768 is about 1.33, below 1.4, so the grid is scaled to 0.83.
		Host.SetScreen(1024, 768);
		Load("LevelSelect");
		Assert.Equal(0.83f, Find("Levels").transform.localScale.x);
	}

	[Fact]
	public void DistanceCounterKeepsAllAboveFiveDigitsInTheSixth()
	{
		Play(1, 2);
		Car.enabled = false;
		// For 1234507 the ones digit is 7 and the tens digit 0, and the sixth child shows 1234507
		// / 100000 = 12, everything above five digits.
		GlobalVariables.driveDistance = 1234507;
		Host.Step();

		GameObject counter = Find("DistanceCounter");
		Assert.Equal("7", Text(counter, 0));
		Assert.Equal("0", Text(counter, 1));
		Assert.Equal("12", Text(counter, 5));
		Assert.Equal(Color.white, counter.transform.GetChild(5).GetComponent<TextMesh>().color);
	}

	[Fact]
	public void BatteryWarnsAtTheLastBarAndHoldsWhilePaused()
	{
		Save("Tutorial", "1");
		Play(1, 2);
		TapAt(1000);
		// After a right tap, the last bar is reached between 12.1 and 16.1 seconds, which starts
		// the low-battery sound; five paused seconds then use up nothing.
		Host.Run(12.1f);
		BatteryScript battery = Get<BatteryScript>("Battery");
		Assert.Equal(2, battery.lastBatteryBarIndex);
		Assert.False(SoundManager.batteryLowSound.audio.isPlaying);
		Host.Run(4);
		Assert.Equal(1, battery.lastBatteryBarIndex);
		Assert.True(SoundManager.batteryLowSound.audio.isPlaying);

		GlobalVariables.gamePaused = true;
		Host.Run(5);
		Assert.Equal(1, battery.lastBatteryBarIndex);
	}

	[Fact]
	public void CarStaysWithinTheThreeLanesAndIgnoresTapsDuringTheTutorial()
	{
		Save("Tutorial", "1");
		Play(1, 2);
		// Two right taps stop at lane 1, and three left taps stop at lane -1, the last one leaving
		// the car's animator in CarTurnLeft.
		TapAt(1000);
		TapAt(1000);
		Assert.Equal(1, Car.lane);
		TapAt(200);
		TapAt(200);
		TapAt(200);
		Assert.Equal(-1, Car.lane);
		Assert.Equal("CarTurnLeft", Find("Car").GetComponent<Animator>().state);

		// With Tutorial = 0, a left tap right after level 1 loads, before any prompt, leaves the
		// car in lane 0.
		PlayerPrefs.SetInt("Tutorial", 0);
		Play(1, 1);
		TapAt(200);
		Assert.Equal(0, Car.lane);
	}

	[Theory]
	[InlineData(1, 2)]
	[InlineData(2, 1)]
	public void TutorialObjectsStayOnlyInWorldOneLevelOne(int world, int level)
	{
		Play(world, level);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Tutorial"));
		Assert.False(Car.tutorial);
	}

	[Theory]
	[InlineData(1280, 720, 3f)]
	[InlineData(960, 640, 2.7f)]
	[InlineData(1024, 768, 2f)]
	public void TutorialPromptsScaleWithAspectAndDropOnNarrowerScreens(int width, int height, float y)
	{
		// Aspects of about 1.78, exactly 1.5 and about 1.33 give heights 3, 2.7 and 2; the scale
		// is aspect / 1.77, about 1.004 for 1280 × 720.
		Host.SetScreen(width, height);
		Play(1, 1);
		Transform left = Find("TurnLeftTutorialClickHolder").transform;
		Assert.Equal(y, left.position.y, 3);
		Assert.Equal((float)width / height / 1.77f, left.localScale.x, 3);
		Assert.True(left.position.x > 0 && Find("TurnRightTutorialClickHolder").transform.position.x < 0);
	}

	[Fact]
	public void PassedLevelOnlyRaisesStarsUnlocksTheNextAndShowsOneStarWithoutFireworks()
	{
		// Level 1 has 3 stars and level 2 has 2; one star on level 2 keeps its 2 and opens level 3
		// as 1=0, and a later three-star run raises it to 3.
		Save("World1", Levels("1=3,1=2", 19, "0=0"), "Tutorial", "1");
		Play(1, 2);
		Finish(1);
		Assert.Equal(Levels("1=3,1=2,1=0", 18, "0=0"), PlayerPrefs.GetString("World1"));
		Host.Run(3);
		Assert.True(Get<SpriteRenderer>("FinishStar1").enabled);
		Assert.False(Get<SpriteRenderer>("FinishStar2").enabled);
		Assert.False(Get<ParticleSystem>("Fireworks").isPlaying);

		Play(1, 2);
		Finish(3);
		Assert.Equal(Levels("1=3,1=3,1=0", 18, "0=0"), PlayerPrefs.GetString("World1"));
	}

	// World 1's other levels hold 32 stars, so three more on level 20 reach the 35 that World 2 needs.
	[Theory]
	[InlineData("1,0,0,0,0", "00", 2, "10", "1,0,0,0,0")]
	[InlineData("1,0,0,0,0", "00", 3, "11", "1,1,0,0,0")]
	[InlineData("1,0,0,0,0", "11", 3, "11", "1,0,0,0,0")]
	[InlineData("1,1,1,1,1", "00", 3, "10", "1,1,1,1,1")]
	public void BossLevelUnlocksTheNextWorldOnlyOnceAtTheThreshold(string worlds, string boss, int stars, string bossAfter, string worldsAfter)
	{
		// Levels 1 to 16 hold 2 stars each and levels 17 to 20 none, 32 in all, so two stars on
		// the boss give 34, short of 35.
		Save("Worlds", worlds, "Level20_1", boss, "Tutorial", "1",
			"World1", Levels("1=2", 16, "1=2") + ",1=0,1=0,1=0,1=0");
		Play(1, 20);
		Finish(stars);

		// The boss key's first digit is set by any finish and its second only by the finish that
		// unlocks world 2; a boss already at 11, or a save with every world open, unlocks nothing.
		Assert.Equal(bossAfter, PlayerPrefs.GetString("Level20_1"));
		Assert.Equal(worldsAfter, PlayerPrefs.GetString("Worlds"));
		bool unlocked = worlds != worldsAfter;
		Assert.Equal(unlocked, PlayerPrefs.GetString("World2").StartsWith("1=0"));
		Assert.Equal(unlocked, Get<SpriteRenderer>("UnlockedWorldNumber").sprite != null);
		Assert.Equal(!unlocked, Get<BoxCollider>("PauseButton").enabled);
		Host.Run(4);
		Assert.Equal(unlocked, Get<Animation>("NewWorldUnlockedAnimationHolder").isPlaying);
	}

	[Fact]
	public void EveryLevelLoadsWithThreeStarsAndAFinish()
	{
		// All 100 levels load in turn, and each must have three Star-tagged objects and a
		// FinishLine.
		for (int world = 1; world <= 5; world++)
			for (int level = 1; level <= 20; level++)
			{
				Play(world, level);
				Assert.Equal(3, GameObject.FindGameObjectsWithTag("Star").Length);
				Assert.NotNull(Find("FinishLine"));
			}
	}
}
