// One test for each thing the game does, through the scenes as the game joins them.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	[Fact]
	public void TitleSeedsSoundPrefsPlaysThemeAndFadesOutToWorldSelect()
	{
		// The title's first frame runs inside Log so that what it prints to the console can be
		// searched below.
		string log = Log(() => Load("MainMenu"));

		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		Assert.True(SoundManager.themeSound.audio.isPlaying);
		Assert.Same(Find("LeaderboardHolderAnimation"), MainMenuManager.LeaderBoard);
		Assert.Same(Find("PopUpInitialsAnimation"), MainMenuManager.Initials);
		Assert.Contains("Analytics stand-in: started", log);
		Host.Run(0.5f);
		Assert.True(Get<GUITexture>("ScreenFader").color.a < 1f);

		// FadeOut gives up after 300 frames, so a fade that never unloads the title leaves the
		// scene at MainMenu and the next check fails.
		FadeOut("EndTitleScene");
		Assert.Equal("WorldSelect", Host.scene);
	}

	[Fact]
	public void WorldSelectSeedsFirstRunAndShowsUnlockedStarsLockedRequirementsAndTotal()
	{
		// A first visit writes the save: only world 1 open, its level 1 as 1=0 and all others 0=0,
		// and a boss key such as Level20_3 as 00. The 60 is twenty levels of three stars, and
		// "World 1 & 35" names the world and star count that a locked world asks for.
		Load("WorldSelect");

		GameObject world1 = Find("World_1"), world2 = Find("World_2");
		Assert.Equal("0 / 60", Text(world1, 0));
		Assert.True(Shown(world1, "Unlocked"));
		Assert.Equal("World 1 & 35", Text(world2, 0));
		Assert.True(Shown(world2, "Locked"));
		Assert.Equal("World 4 & 185", Text(Find("World_5"), 0));
		Assert.Equal("0", Get<TextMesh>("TotalStars").text);
		Assert.Equal("1,0,0,0,0", PlayerPrefs.GetString("Worlds"));
		Assert.Equal(Levels("1=0", 20, "0=0"), PlayerPrefs.GetString("World1"));
		Assert.Equal(Levels("0=0", 20, "0=0"), PlayerPrefs.GetString("World5"));
		Assert.Equal("00", PlayerPrefs.GetString("Level20_3"));
	}

	[Fact]
	public void SwipeStepsOneWorldDragSnapsAndCurrentWorldStarsShowsTheSelected()
	{
		// Levels("1=2", 20, "0=0") gives world 2 two stars on its first level, which the counter
		// shows once world 2 is the selected world.
		Save("World2", Levels("1=2", 20, "0=0"));
		GlobalVariables.activeWorld = 2;
		Load("WorldSelect");
		SlideWorlds slide = Get<SlideWorlds>("Worlds");
		Assert.Equal("2", Get<TextMesh>("CurrentWorldStarsNumber").text);

		// With 1 as second argument, -200 raises the index from 2 to 3 and the slider settles at x
		// = -17 within three seconds; with 60, a move of 600 lowers it by one world only.
		Program.Swipe(-200, 1);
		Assert.Equal(3, slide.worldIndex);
		Host.Run(3);
		Assert.Equal(-17f, slide.transform.position.x, 2);

		Program.Swipe(600, 60);
		Assert.Equal(2, slide.worldIndex);
	}

	[Fact]
	public void TapOnUnlockedWorldFadesToLevelSelectAndLockedWorldStays()
	{
		// A fresh save opens only world 1, so the tap on World_2 must leave WorldSelect in place
		// after three seconds.
		Load("WorldSelect");
		Host.Tap(Find("World_2"));
		Host.Run(3);
		Assert.Equal("WorldSelect", Host.scene);

		Host.Tap(Find("World_1"));
		Host.Run(3);
		Assert.Equal(1, GlobalVariables.activeWorld);
		Assert.Equal("LevelSelect", Host.scene);
	}

	[Fact]
	public void LevelSelectLightsUnlockedLevelsAndTapLoadsTheLevel()
	{
		// Levels gets 19 because its first argument already holds two entries: level 1 open with 2
		// stars, level 2 open with none, levels 3 to 20 locked.
		Save("World1", Levels("1=2,1=0", 19, "0=0"));
		Load("LevelSelect");
		GameObject level1 = Find("Level_1"), level2 = Find("Level_2");
		Assert.True(Shown(level1, "Star2"));
		Assert.False(Shown(level1, "Star3"));
		Assert.True(Shown(level2, "LevelActive"));
		Assert.False(Shown(level2, "LevelInactive"));
		Assert.False(Get<BoxCollider>("Level_3").enabled);
		Assert.Equal("2/60", Text(Find("StarsNumberPanel"), 0));

		Host.Tap(level2);
		Host.Run(3);
		Assert.Equal(2, GlobalVariables.activeLevel);
		Assert.Equal("Level", Host.scene);
	}

	[Fact]
	public void LevelIsBuiltFromXmlAndTheCarDrivesCollectsRechargesAndChangesLane()
	{
		Play(1, 2);
		// Ten pieces from z = 0 to z = 270 put one every 30 units along the track.
		Transform pieces = Find("SequencesCollection").transform;
		Assert.Equal(10, pieces.childCount);
		Assert.Equal(0f, pieces.GetChild(0).position.z);
		Assert.Equal(270f, pieces.GetChild(9).position.z);
		Assert.Equal("World1", Find("Ground").renderer.material.name);
		Assert.Equal(10f, GlobalVariables.speed);
		BatteryScript battery = Get<BatteryScript>("Battery");

		// After 8.5 seconds at speed 10 one star is collected, the camera trails the car by 10 on
		// z, and the counter's first two children hold the ones and tens digits.
		Host.Run(8.5f);
		Assert.True(SoundManager.carEngineSound.audio.isPlaying);
		Assert.Equal(1, LevelManager.starsCollected);
		Assert.Equal(3, battery.lastBatteryBarIndex);
		Assert.False(battery.transform.GetChild(3).GetComponent<SpriteRenderer>().enabled);
		GameObject counter = Find("DistanceCounter");
		Assert.Equal((GlobalVariables.driveDistance % 10).ToString(), Text(counter, 0));
		Assert.Equal((GlobalVariables.driveDistance / 10 % 10).ToString(), Text(counter, 1));
		Assert.Equal(Car.transform.position.z - 10f, Camera.main.transform.position.z, 3);

		Host.Run(5);
		Assert.Equal(5, battery.lastBatteryBarIndex);
		// x = 1000 is right of the 640 centre of the 1280-wide screen and moves the car one lane
		// right, to x = 2.5.
		TapAt(1000);
		Host.Run(1);
		Assert.Equal(1, Car.lane);
		Assert.Equal(2.5f, Car.transform.position.x);
	}

	[Fact]
	public void FinishSavesStarsUnlocksNextLevelShowsStarsPopupAndFireworks()
	{
		// The stored Tutorial flag keeps level 1 free of prompts; Finish sets three stars and
		// places the car 2.1 units before the line.
		Save("Tutorial", "1");
		Play(1, 1);
		Finish(3);
		int bars = Get<BatteryScript>("Battery").lastBatteryBarIndex;
		// Level 1's entry becomes 1=3 and level 2's becomes 1=0, which opens it.
		Assert.StartsWith("1=3,1=0,0=0", PlayerPrefs.GetString("World1"));
		Assert.True(Get<CameraEndLevelRotation>("Main Camera").enabled);
		Assert.False(Car.enabled);

		Host.Run(3);
		Assert.True(Get<SpriteRenderer>("FinishStar3").enabled);
		Assert.Equal("PopupArriving", Get<Animation>("FinishLevelPopup").played);
		Assert.True(Get<ParticleSystem>("Fireworks").isPlaying);
		Assert.Equal(GlobalVariables.driveDistance.ToString(), Text(Find("FinishLevelPopup"), 0));
		// For a turn about y alone, y is sin(angle / 2), so a value above 0.5 means the camera has
		// turned more than 60 degrees.
		Assert.True(Camera.main.transform.rotation.y > 0.5f);
		Assert.Equal(bars, Get<BatteryScript>("Battery").lastBatteryBarIndex);
	}

	[Theory]
	[InlineData(200, "GAME OVER")]
	[InlineData(1000, "BATTERY EXHAUSTED")]
	public void CrashOrEmptyBatteryBringsTheGameOverPopupAndAnInterstitial(float tapX, string message)
	{
		Save("Tutorial", "1");
		Play(1, 2);
		// A left tap at x = 200 ends in a crash and a right tap at x = 1000 drives on until the
		// battery is empty, each within 25 seconds; as the session's first game over, it counts 1
		// and logs placement 2.
		string log = Log(() => { TapAt(tapX); Host.Run(25); });

		GameObject popup = Find("GameOverPopup");
		Assert.Equal(message, Text(popup, 0));
		Assert.Equal(GlobalVariables.driveDistance.ToString(), Text(popup, 1));
		Assert.Equal("PopupArriving", popup.animation.played);
		Assert.NotNull(Find("GameOverButtons"));
		Assert.Null(Find("ContinueButtons"));
		Assert.False(Get<BoxCollider>("PauseButton").enabled);
		Assert.Equal(1, GlobalVariables.gamesInSession);
		Assert.Contains("Ad stand-in: interstitial 2 requested", log);
	}

	[Fact]
	public void TapOnNewWorldPopupPlaysItBackAndReenablesButtons()
	{
		Play(1, 2);
		// The pause button is switched off first so that the final check shows that the popup tap
		// turned it back on.
		Get<BoxCollider>("PauseButton").enabled = false;
		Host.Tap(Find("WorldUnlockedImageHolder"));
		Host.Step(2);

		Animation popup = Get<Animation>("NewWorldUnlockedAnimationHolder");
		// Speed -1 from normalizedTime 1 plays the clip backwards from its last frame.
		Assert.Equal(-1f, popup["Worldunlocked"].speed);
		Assert.Equal(1f, popup["Worldunlocked"].normalizedTime);
		Assert.True(popup.isPlaying);
		Assert.True(Get<BoxCollider>("PauseButton").enabled);
	}

	[Fact]
	public void TutorialHoldsTheCarAtEachPromptThenSavesAndLaterRunsRemoveIt()
	{
		// Save() adds no Tutorial key to the first-run save, so level 1 starts with the tutorial.
		Save();
		Play(1, 1);
		Assert.True(Car.tutorial);
		Host.Run(5);
		Assert.False(Car.enabled);
		// After five seconds the car waits at the first prompt, which takes only a left turn: x =
		// 1000 leaves lane 0 and x = 200 moves to lane -1.
		TapAt(1000);
		Assert.Equal(0, Car.lane);
		TapAt(200);
		Assert.Equal(-1, Car.lane);
		Host.Run(2);
		TapAt(1000);
		Assert.Equal(0, Car.lane);
		// Soon after the last prompt the game pauses for about two seconds; then the tutorial ends
		// and stores Tutorial = 1.
		Host.Run(1.5f);
		Assert.True(GlobalVariables.gamePaused);
		Host.Run(2.1f);
		Assert.False(GlobalVariables.gamePaused);
		Assert.False(Car.tutorial);
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));

		Play(1, 1);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Tutorial"));
		Assert.Null(Find("TurnLeft"));
		Assert.False(Car.tutorial);
	}

	[Fact]
	public void PausePopupEventsFlipPopupActivePlayTheCountdownAndTheSound()
	{
		Play(1, 2);
		GameObject popup = Find("PausePopup");
		// GameUnpause flips popupActive on each call, and only the call that clears it starts the
		// countdown.
		popup.SendMessage("GameUnpause");
		Assert.True(LevelManager.popupActive);
		Assert.False(Get<Animation>("Countdown").isPlaying);
		popup.SendMessage("GameUnpause");
		Assert.False(LevelManager.popupActive);
		Assert.True(Get<Animation>("Countdown").isPlaying);

		popup.SendMessage("PlayMenuAppearSound");
		Assert.True(SoundManager.menuAppearSound.audio.isPlaying);
	}

	[Theory]
	[InlineData("EndScene", "Level")]
	[InlineData("EndWorldSelectToLevelSelectScene", "LevelSelect")]
	[InlineData("EndToMainMenu", "MainMenu")]
	public void FaderFadesInThenEachEndFadesOutAndLoadsItsScene(string method, string scene)
	{
		Save();
		Load("LevelSelect");
		// Four seconds into LevelSelect the fade-in is over, with the fader off and its alpha at
		// 0.
		Host.Run(4);
		GUITexture fader = Get<GUITexture>("ScreenFader");
		Assert.False(fader.enabled);
		Assert.Equal(0f, fader.color.a);

		FadeOut(method);
		Assert.Equal(scene, Host.scene);
	}

	[Fact]
	public void ObjectDestroyerLaysStartPiecesAndAddsOneForEachPassedSequence()
	{
		// The scene is built by hand so that the destroyer gets a one-entry sequence list and a
		// one-entry floor list.
		GameObject player = Scenes.Box("Player", null, Vector3.zero, Vector3.one, false, "Player");
		player.AddComponent<Rigidbody>();
		Transform sequences = Scenes.Make("SequencesCollection").transform, floors = Scenes.Make("FloorCollection").transform;
		ObjectDestroyer destroyer = Scenes.Box("Destroyer", player, new Vector3(0, 0, -40), new Vector3(1, 5, 1), true).AddComponent<ObjectDestroyer>();
		destroyer.startSequence = Host.Prefab(Scenes.Piece("Start"));
		destroyer.tutorialSequence = Host.Prefab(Scenes.Piece("Tutorial"));
		destroyer.sequences = new[] { Scenes.Sequence("1") };
		destroyer.floor = new[] { Scenes.Floor("Floor") };
		Host.Step();
		Assert.Equal("PieceStart(Clone) PieceTutorial(Clone) PieceStart(Clone)", Names(sequences));
		Assert.Equal(3, floors.childCount);

		// Moving the player one unit a frame up to z = 45 drops the first piece and appends Piece1
		// at z = 90.
		for (int z = 1; z <= 45; z++)
		{
			player.transform.position = new Vector3(0, 0, z);
			Host.Step();
		}
		Assert.Equal("PieceTutorial(Clone) PieceStart(Clone) Piece1(Clone)", Names(sequences));
		Assert.Equal(90f, sequences.GetChild(2).position.z);
		Assert.Equal(90f, floors.GetChild(0).position.z);
	}

	[Fact]
	public void ContainersLoadSaveAndReadBackTheirXmlAndTestLogsTheEnglishStrings()
	{
		WorldsContainer worlds = WorldsContainer.Load("Worlds");
		Assert.Equal(5, worlds.worlds.Count);
		Assert.All(worlds.worlds, world => Assert.Equal(20, world.levels.Count));
		string path = Path.GetTempFileName();
		worlds.Save(path);
		Assert.Equal(worlds.worlds[4].levels[19].sequences, WorldsContainer.LoadFromText(File.ReadAllText(path)).worlds[4].levels[19].sequences);

		Language eng = LanguageContainer.Load(Path.Combine(Application.dataPath, "Xml/languages.xml")).Languages[0];
		new LanguageContainer { Languages = new[] { eng } }.Save(path);
		Assert.Equal(eng.CmnLetsPlay, LanguageContainer.LoadFromText(File.ReadAllText(path)).Languages[0].CmnLetsPlay);
		File.Delete(path);

		// Debug.Log writes through Console.WriteLine, which ends each line with
		// Environment.NewLine, so the join checks that the three lines come out together and in
		// this order.
		string log = Log(() => Load("MainMenu"));
		Assert.Contains(string.Join(Environment.NewLine, "eng", eng.LetsBeFriends, eng.CmnLetsPlay), log);
	}

	[Fact]
	public void PathtestShowsLevelAndWorldAndTheCameraRotationIsReset()
	{
		Save();
		GlobalVariables.activeLevel = 7;
		GlobalVariables.activeWorld = 3;
		Host.LoadScene("LevelSelect");
		// The rotation is set between the load and the first frame, so the check shows that the
		// scene's first frame reset it to identity.
		Camera.main.transform.rotation = Quaternion.Euler(new Vector3(20, 180, 0));
		Host.Step();

		// Level 7 comes first, then five spaces, then world 3.
		Assert.Equal("7     3", Get<TextMesh>("Pathtest").text);
		Assert.Equal(Quaternion.identity, Camera.main.transform.rotation);
	}

	static string Names(Transform parent)
	{
		string[] names = new string[parent.childCount];
		for (int i = 0; i < names.Length; i++) names[i] = parent.GetChild(i).name;
		return string.Join(" ", names);
	}
}
