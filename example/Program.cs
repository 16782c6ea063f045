// The start: plays the engine's part. It loads MainMenu, then runs the commands given as arguments
// (see README.md). PlayerPrefs.txt in the current folder keeps progress between runs.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Commands run in argument order, and each reads its operands with args[++i]. A command missing
/// its operand throws IndexOutOfRangeException, and an unknown word throws ArgumentException.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		// The scene's objects are built at once, but their Awake and Start run only on the first
		// Step.
		Host.LoadScene("MainMenu");
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
			case "tap":
				string what = args[++i];
				if (what == "left" || what == "right")
				{
					// The tap lands at a quarter or three quarters of the width, at mid-height; on
					// a 1280 by 720 screen that is (320, 360) or (960, 360).
					Host.TapScreen(new Vector2(Screen.width * (what == "left" ? 0.25f : 0.75f), Screen.height / 2f));
					Host.Step();
				}
				else
				{
					Host.Tap(Find(what));
					// Two frames, because Tap queues OnMouseDown for the next frame and OnMouseUp
					// for the one after.
					Host.Step(2);
				}
				break;
			case "swipe":
				// A swipe moves 200 pixels in a single Moved frame, while a drag spreads its pixel
				// count over 60 frames.
				Swipe(args[++i] == "left" ? -200f : 200f, 1);
				break;
			case "drag":
				Swipe(Number(args[++i]), 60);
				break;
			case "send":
				GameObject target = Find(args[++i]);
				string method = args[++i];
				float seconds;
				// The optional seconds operand is taken only when the next argument parses as a
				// number; otherwise one message is sent and the argument is read as the next
				// command.
				if (i + 1 < args.Length && float.TryParse(args[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				{
					// Sent each frame while the object lasts; a scene change ends it.
					i++;
					// Frames are seconds times 60, rounded; for example, 1.5 gives 90 frames.
					for (int f = 0; f < Math.Round(seconds * 60); f++)
					{
						if (target != null) target.SendMessage(method);
						Host.Step();
					}
				}
				else target.SendMessage(method);
				break;
			case "wait":
				Host.Run(Number(args[++i]));
				break;
			case "show":
				Show();
				break;
			default:
				throw new ArgumentException("unknown command: " + args[i]);
			}
		}
	}

	/// <summary>
	/// The invariant culture makes "1.5" parse the same under any locale.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	static GameObject Find(string name)
	{
		GameObject found = GameObject.Find(name);
		if (found == null) throw new ArgumentException("no active object named " + name + " in " + Host.scene);
		return found;
	}

	// A touch that starts mid-screen, moves dx pixels over the given frames, then lifts.
	public static void Swipe(float dx, int frames)
	{
		float x = Screen.width / 2f, y = Screen.height / 2f;
		Host.Touch(new Touch { position = new Vector2(x, y), phase = TouchPhase.Began });
		Host.Step();
		// Each Moved frame goes dx/frames further; for example, dx = 60 over 60 frames steps 1
		// pixel a frame, ending at mid-screen plus 60.
		for (int f = 1; f <= frames; f++)
		{
			Host.Touch(new Touch { position = new Vector2(x + dx * f / frames, y), phase = TouchPhase.Moved });
			Host.Step();
		}
		Host.Touch(new Touch { position = new Vector2(x + dx, y), phase = TouchPhase.Ended });
		Host.Step();
	}

	static void Show()
	{
		Console.WriteLine("scene " + Host.scene);
		// An object with both a text and an enabled sprite prints two lines.
		foreach (GameObject g in Host.Active())
		{
			TextMesh text = g.GetComponent<TextMesh>();
			SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
			if (text != null) Console.WriteLine("  " + Path(g) + ": " + text.text);
			if (sprite != null && sprite.enabled) Console.WriteLine("  " + Path(g) + " (sprite)");
		}
	}

	static string Path(GameObject g)
	{
		// Builds the parent chain recursively, for example "Worlds/World_1/StarsText".
		return g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;
	}
}
