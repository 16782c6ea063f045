using UnityEngine;

/*MAIN MENU MANAGER
 Keeps references to the leaderboard and initials popup animation holders*/

public class MainMenuManager : MonoBehaviour {

	public static GameObject LeaderBoard;
	public static GameObject Initials;
	/// <summary>
	/// Shared statics are replaced each time a scene with this script starts.
	/// </summary>
	void Start () {
		LeaderBoard = GameObject.Find("LeaderboardHolderAnimation");
		Initials = GameObject.Find ("PopUpInitialsAnimation");
	}

}
