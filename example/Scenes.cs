// The engine's part of the four scenes: builds, in code, the objects that each scene's scripts look
// up by name or tag or are handed in public fields. Art is blank; sounds play nothing.
using UnityEngine;

/// <summary>
/// Each builder runs inside Host.LoadScene, after the previous scene's objects that are not kept
/// have been removed.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Each name becomes a child object of SoundManager with its own AudioSource.
	/// </summary>
	static readonly string[] sounds = { "ThemeSound", "ButtonSound", "CountDownSound", "CarTurnSound",
		"BatteryCollectSound", "StarCollectSound", "BatteryLowSound", "CarCrashSound", "MenuAppearSound",
		"HighScoreSound", "BatteryExhaustedSound", "CarEngineSound", "StarOne", "StarTwo", "StarThree", "PandaBreaks" };

	public static void Register()
	{
		// Registration order gives the build index passed to OnLevelWasLoaded: MainMenu 0,
		// WorldSelect 1, LevelSelect 2, Level 3.
		Host.AddScene("MainMenu", MainMenu);
		Host.AddScene("WorldSelect", WorldSelect);
		Host.AddScene("LevelSelect", LevelSelect);
		Host.AddScene("Level", Level);
	}

	/// <summary>
	/// x, y and z are an offset from the parent's world position at creation; a child made with x =
	/// 0 under a parent at (8.5, 0, 0) sits at (8.5, 0, 0).
	/// </summary>
	public static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
	{
		GameObject g = new GameObject(name) { tag = tag };
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.position = (parent == null ? Vector3.zero : parent.transform.position) + new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// The collider's center stays at its default. Host.Triggers pairs two boxes only when at least
	/// one of them is a trigger, and Host taps reach only objects with an enabled BoxCollider.
	/// </summary>
	public static GameObject Box(string name, GameObject parent, Vector3 at, Vector3 size, bool trigger, string tag = "Untagged")
	{
		GameObject g = Make(name, parent, at.x, at.y, at.z, tag);
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return g;
	}

	static GameObject Sprite(string name, GameObject parent, bool shown)
	{
		GameObject g = Make(name, parent);
		// Program's show command lists a sprite only while it is enabled.
		g.AddComponent<SpriteRenderer>().enabled = shown;
		return g;
	}

	static GameObject Text(string name, GameObject parent = null)
	{
		GameObject g = Make(name, parent);
		g.AddComponent<TextMesh>();
		return g;
	}

	static GameObject Animated(string name, GameObject parent = null)
	{
		GameObject g = Make(name, parent);
		g.AddComponent<Animation>();
		return g;
	}

	static GameObject MainCamera()
	{
		// The MainCamera tag lets Camera.main find it. Host aims taps through this camera; a scene
		// without one, such as MainMenu, gets every tap at mid-screen.
		GameObject camera = Make("Main Camera", null, 0, 0, -10, "MainCamera");
		camera.AddComponent<Camera>();
		return camera;
	}

	// Every scene: the sound manager with its sounds, and the fader, black until it fades in.
	static void Common()
	{
		GameObject manager = Make("SoundManager");
		foreach (string sound in sounds) Make(sound, manager).AddComponent<AudioSource>();
		manager.AddComponent<SoundManager>();
		GameObject fader = Make("ScreenFader");
		// Black colour, so the screen starts dark.
		fader.AddComponent<GUITexture>().color = Color.black;
		fader.AddComponent<SceneFadeInOut>();
	}

	static void MainMenu()
	{
		Common();
		Make("MainMenuManager").AddComponent<MainMenuManager>();
		Animated("LeaderboardHolderAnimation");
		Animated("PopUpInitialsAnimation");
		Make("Analytics").AddComponent<UnityAnalyticsIntegration>();
		Make("Languages").AddComponent<test>();
	}

	static void WorldSelect()
	{
		Common();
		MainCamera();
		WorldSelectManager manager = Make("WorldSelectManager").AddComponent<WorldSelectManager>();
		manager.totalStars = Text("TotalStars");
		manager.worldsObjects = new GameObject[5];
		GameObject row = Make("Worlds");
		for (int i = 0; i < 5; i++)
		{
			// Worlds are spaced 8.5 apart: World_1 at x 0 and World_5 at x 34. The boxes are
			// solid, not triggers, so they can be tapped.
			GameObject world = Box("World_" + (i + 1), row, new Vector3(8.5f * i, 0, 0), new Vector3(6, 6, 1), false);
			world.AddComponent<PlayWorld>();
			Text("StarsText", world);
			Make("Picture", world);
			Make("Title", world);
			// Every world starts with its lock shown and its unlocked sprite hidden.
			Sprite("Unlocked", world, false);
			Sprite("Locked", world, true);
			manager.worldsObjects[i] = world;
		}
		row.AddComponent<SlideWorlds>().smooth = 5f;
		// Swipe and the manager share the same array, not copies of it.
		row.AddComponent<Swipe>().worlds = manager.worldsObjects;
		Text("CurrentWorldStarsNumber").AddComponent<CurrentWorldStarsNumber>().worlds = row;
		Text("StarsNumber", Make("StarsNumberPanel"));
	}

	static void LevelSelect()
	{
		Common();
		MainCamera().AddComponent<SetCameraRotation>();
		LevelSelectManager manager = Make("LevelSelectManager").AddComponent<LevelSelectManager>();
		manager.scaleLevel = Make("Levels");
		manager.levels = new GameObject[20];
		for (int i = 0; i < 20; i++)
		{
			// The column is i % 5 and the row is i / 5: Level_1 is at (-6, 3), Level_6 at (-6, 1)
			// and Level_20 at (6, -3).
			GameObject level = Box("Level_" + (i + 1), manager.scaleLevel, new Vector3(-6 + 3 * (i % 5), 3 - 2 * (i / 5), 0), new Vector3(2, 2, 1), false);
			level.AddComponent<LoadLevel>();
			foreach (string part in new[] { "LevelActive", "Numer1", "Numer2", "Star1", "Star2", "Star3" })
				if (part != "Numer2" || i >= 9) Sprite(part, level, false);
			Sprite("LevelInactive", level, true);
			manager.levels[i] = level;
		}
		Text("StarsNumber", Make("StarsNumberPanel"));
		Text("Pathtest").AddComponent<Pathtest>();
	}

	static void Level()
	{
		Common();
		// The Rigidbody is what lets trigger pickups and obstacles pair with the Player. Two track
		// triggers both have a null body, so Host.Triggers skips them as a pair.
		GameObject player = Box("Player", null, Vector3.zero, new Vector3(1.5f, 1, 3), false, "Player");
		player.AddComponent<Rigidbody>();
		// Car must be the Player's first child, because CarMovement takes its Animator from
		// GetChild(0).
		Make("Car", player).AddComponent<Animator>();
		player.AddComponent<CarMovement>();

		GameObject camera = MainCamera();
		// Set after MainCamera, so CameraTracksPlayer records an offset of (0, 5, -10) from the
		// Player at the origin.
		camera.transform.position = new Vector3(0, 5, -10);
		camera.AddComponent<CameraTracksPlayer>();
		CameraEndLevelRotation turn = camera.AddComponent<CameraEndLevelRotation>();
		turn.endRotation = new Vector3(20, 180, 0);
		// Host runs Update only on enabled behaviours, so the camera does not turn until this is
		// enabled.
		turn.enabled = false;
		Make("AdditionalCamera").AddComponent<Camera>();

		Make("SequencesCollection");
		Make("FloorCollection");
		GameObject battery = Make("Battery");
		// BatteryScript counts five bars from childCount and switches off the highest index first,
		// so Bar5 goes out first.
		for (int i = 1; i <= 5; i++) Sprite("Bar" + i, battery, true);
		battery.AddComponent<BatteryScript>();
		Loader();

		for (int i = 1; i <= 3; i++)
		{
			// The finish stars start hidden.
			GameObject star = Sprite("FinishStar" + i, null, false);
			star.AddComponent<Animation>();
			Make("Particles", star).AddComponent<ParticleSystem>();
		}
		GameObject unlocked = Animated("NewWorldUnlockedAnimationHolder");
		Box("WorldUnlockedImageHolder", unlocked, Vector3.zero, new Vector3(4, 4, 1), false).AddComponent<NewWorldUnlockedClick>();
		Sprite("UnlockedWorldNumber", unlocked, true);

		// PauseButton is tagged Button, at (-8, 4).
		Box("PauseButton", null, new Vector3(-8, 4, 0), Vector3.one, false, "Button");
		Animated("PausePopup").AddComponent<GameUnpauser>().countdownAnimation = Animated("Countdown");
		GameObject counter = Make("DistanceCounter");
		// Digit1 to Digit6 are children of DistanceCounter, in that order.
		for (int i = 1; i <= 6; i++) Text("Digit" + i, counter);
		counter.AddComponent<DistanceCounter>();

		foreach (string name in new[] { "TurnLeftTutorialClickHolder", "TurnRightTutorialClickHolder" })
		{
			// Both tutorial holders sit at y 3 and carry the Tutorial tag.
			GameObject holder = Make(name, null, 0, 3, 0, "Tutorial");
			Animated("Click", holder);
			holder.AddComponent<TutorialScaleAndPositioning>();
		}
		Animated("Popup", Make("TutorialStarHolder", null, 0, 0, 0, "Tutorial"));

		LevelManager manager = Make("LevelManager").AddComponent<LevelManager>();
		manager.battery = battery;
		manager.gameOver = Animated("GameOverPopup");
		Text("GameOverText", manager.gameOver);
		manager.gameOverMeterText = Text("GameOverMeterText", manager.gameOver);
		manager.finishLevel = Animated("FinishLevelPopup");
		manager.finishMeterText = Text("FinishMeterText", manager.finishLevel);
		Box("NextLevelButton", manager.finishLevel, Vector3.zero, Vector3.one, false, "Button");
		manager.buttonsGameOver = Box("GameOverButtons", manager.gameOver, Vector3.zero, Vector3.one, false, "Button");
		// The game-over buttons start inactive, and the continue buttons start active.
		manager.buttonsGameOver.SetActive(false);
		manager.buttonsContinue = Box("ContinueButtons", manager.gameOver, Vector3.zero, Vector3.one, false, "Button");
		manager.fireworks = Make("Fireworks");
		manager.fireworks.AddComponent<ParticleSystem>();
		manager.highscoreAnimation = Animated("HighscoreAnimation");
		// These sprites carry only a name.
		manager.two = new Sprite { name = "Two" };
		manager.three = new Sprite { name = "Three" };
		manager.four = new Sprite { name = "Four" };
		manager.five = new Sprite { name = "Five" };
	}

	// The level builder with a prefab for every code of Worlds.xml, two floors and the worlds' materials.
	static void Loader()
	{
		WorldLevelLoadFromXml loader = Make("LevelWorldLoader").AddComponent<WorldLevelLoadFromXml>();
		loader.floor = new[] { Floor("FloorA"), Floor("FloorB") };
		// The Start piece is a plain track piece with nothing on it.
		loader.group_start = new[] { Host.Prefab(Piece("Start")) };
		loader.group_0 = new[] { Sequence("0") };
		loader.group_1 = new[] { Sequence("1") };
		loader.group_2 = new[] { Sequence("2") };
		loader.battery_1 = new[] { Sequence("1b") };
		loader.battery_2 = new[] { Sequence("2b") };
		loader.star_0 = new[] { Sequence("0s") };
		loader.star_1 = new[] { Sequence("1s") };
		loader.star_2 = new[] { Sequence("2s") };

		GameObject finish = Piece("Finish");
		// The finish line is 5 units into its piece.
		Line("FinishLine", finish, 5).AddComponent<FinishLevel>();
		loader.group_finish = new[] { Host.Prefab(finish) };

		GameObject tutorial = Piece("Tutorial");
		// The tutorial's triggers fall at 5, 15 and 25 units along the piece.
		Line("TurnLeft", tutorial, 5).AddComponent<TurnLeftTutorial>();
		Line("TurnRight", tutorial, 15).AddComponent<TurnRightTutorial>();
		Line("StarPause", tutorial, 25).AddComponent<StarCollectedTutorialPause>();
		loader.tutorialSequence = Host.Prefab(tutorial);

		loader.materials = new Material[5];
		// Materials are named World1 to World5, by index plus one.
		for (int i = 0; i < 5; i++) loader.materials[i] = new Material { name = "World" + (i + 1) };
	}

	// A track piece: 30 units long from its position, tagged Sequence.
	public static GameObject Piece(string name)
	{
		GameObject piece = Box("Piece" + name, null, Vector3.zero, new Vector3(9, 1, 30), true, "Sequence");
		// A center at z 15 makes the 30-long collider span from the piece's position to 30 units
		// ahead.
		piece.GetComponent<BoxCollider>().center = new Vector3(0, 0, 15);
		return piece;
	}

	// The code's number is how many obstacles stand in the left lane; "b" adds a battery and "s" a
	// star in the middle lane.
	public static GameObject Sequence(string code)
	{
		GameObject piece = Piece(code);
		// The count is the first digit: "2b" places obstacles at z 8 and 22, and "0s" places none.
		// x -2.5 is the left lane, which is lane -1 times CarMovement's lanesDistance of 2.5.
		for (int i = 0; i < code[0] - '0'; i++)
			Box("Obstacle", piece, new Vector3(-2.5f, 0, 8 + 14 * i), new Vector3(1.5f, 1, 1), true, "Obstacle");
		// A pickup goes at z 15 in the middle lane, x 0.
		if (code.EndsWith("b")) Box("BatteryPickup", piece, new Vector3(0, 0, 15), Vector3.one, true, "Battery");
		if (code.EndsWith("s")) Box("StarPickup", piece, new Vector3(0, 0, 15), Vector3.one, true, "Star");
		// The piece leaves the scene and comes back only through Instantiate copies.
		return Host.Prefab(piece);
	}

	// A trigger across all three lanes.
	static GameObject Line(string name, GameObject piece, float z)
	{
		// At 9 wide the trigger covers x -4.5 to 4.5, so the car crosses it in any lane.
		return Box(name, piece, new Vector3(0, 0, z), new Vector3(9, 2, 1), true);
	}

	public static GameObject Floor(string name)
	{
		GameObject floor = Box(name, null, Vector3.zero, new Vector3(9, 0.1f, 30), true, "Floor");
		// The floor's center sits at y -1 and is 0.1 thick. Against the Player at y 0, the y gap
		// doubled is 2, which is not under 1 + 0.1, so the two never overlap.
		floor.GetComponent<BoxCollider>().center = new Vector3(0, -1, 15);
		// Ground is a child with a Renderer and its own Ground tag.
		Make("Ground", floor, tag: "Ground").AddComponent<Renderer>();
		return Host.Prefab(floor);
	}
}
