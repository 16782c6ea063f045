// Each test starts from a reset engine, empty PlayerPrefs and the example's four scenes.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected GameTest()
	{
		Host.Reset();
		Scenes.Register();
		GlobalVariables.activeWorld = GlobalVariables.activeLevel = 1;
		GlobalVariables.gamesInSession = 0;
	}

	protected static GameObject Find(string name) { return GameObject.Find(name); }
	protected static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
	protected static string Text(GameObject g, int child) { return g.transform.GetChild(child).GetComponent<TextMesh>().text; }
	protected static bool Shown(GameObject g, string child) { return g.transform.Find(child).GetComponent<SpriteRenderer>().enabled; }

	protected static void Load(string scene)
	{
		Host.LoadScene(scene);
		Host.Step();
	}

	// Save data as a first run at the world select writes it, then the given keys.
	protected static void Save(params string[] pairs)
	{
		Load("WorldSelect");
		for (int i = 0; i < pairs.Length; i += 2) PlayerPrefs.SetString(pairs[i], pairs[i + 1]);
	}

	protected static string Levels(string first, int count, string rest)
	{
		string levels = first;
		for (int i = 1; i < count; i++) levels += "," + rest;
		return levels;
	}

	protected static void Play(int world, int level)
	{
		GlobalVariables.activeWorld = world;
		GlobalVariables.activeLevel = level;
		Load("Level");
	}

	protected static CarMovement Car { get { return Get<CarMovement>("Player"); } }

	// Puts the car just before the finish line with that many stars and runs a second.
	protected static void Finish(int stars)
	{
		LevelManager.starsCollected = stars;
		Find("Player").transform.position = new Vector3(0, 0, Find("FinishLine").transform.position.z - 2.1f);
		Host.Run(1);
	}

	// Sends the fader's fade-out every frame until its scene is gone.
	protected static void FadeOut(string method)
	{
		GameObject fader = Find("ScreenFader");
		for (int frame = 0; frame < 300 && fader != null; frame++)
		{
			fader.SendMessage(method);
			Host.Step();
		}
	}

	protected static void TapAt(float x)
	{
		Host.TapScreen(new Vector2(x, 360));
		Host.Step();
	}

	protected static string Log(Action act)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try { act(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}
}
