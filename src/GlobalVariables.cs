using UnityEngine;

/// <summary>
/// Game state shared between the scenes' scripts.
/// </summary>
public class GlobalVariables
{
	public static int activeWorld = 1;
	public static int activeLevel = 1;
	public static int driveDistance;

	public static bool gamePaused;
	public static bool gameStarted;
	public static bool finish;

	public static float speed;
	public static float startSpeed;

	public static int gamesInSession;

	// Total stars needed to unlock worlds 2 to 5.
	public static int worldRequirements_2 = 35;
	public static int worldRequirements_3 = 75;
	public static int worldRequirements_4 = 135;
	public static int worldRequirements_5 = 185;
}
