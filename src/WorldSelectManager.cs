/*
 * Sets up the world-select screen from PlayerPrefs and writes default saves on a first run. For
 * each comma-separated Worlds flag it shows either an unlocked or a locked sprite. Unlocked worlds
 * show their star sum over 60, and locked ones show a requirement from GlobalVariables. The stars
 * of unlocked worlds add up to the total counter, and the stars panel is pinned to the top-right
 * corner.
 */
using UnityEngine;

/*WORLD SELECT MANAGER
Initialize scene from the world selection script*/

public class WorldSelectManager : MonoBehaviour {

	public GameObject[] worldsObjects;	//5 World prefabs
	public GameObject totalStars;		//total stars from all the worlds 

	string unlockedWorlds;

	void Start () {
		int totalStarsNumber = 0;

		// A first run has no save data: World 1 and its first level open, the rest locked, no boss
		// level passed.
		if (!PlayerPrefs.HasKey ("Worlds")) 
		{
			string lockedLevels = "";
			// Builds 19 locked entries, so each world string holds 20 "unlocked=stars" pairs, such
			// as "1=0,0=0,...,0=0".
			for (int i = 1; i < 20; i++) lockedLevels += ",0=0";

			PlayerPrefs.SetString ("Worlds", "1,0,0,0,0");
			PlayerPrefs.SetString ("World1", "1=0" + lockedLevels);
			for (int i = 1; i <= 5; i++) {
				if (i > 1) PlayerPrefs.SetString ("World" + i, "0=0" + lockedLevels);
				PlayerPrefs.SetString ("Level20_" + i, "00");
			}
		}

		//get worlds data
		unlockedWorlds = PlayerPrefs.GetString ("Worlds");
		
		string [] splitUnlockedWorlds = unlockedWorlds.Split(',');
		
		// Loops over the saved flags rather than worldsObjects, so the array needs at least as
		// many entries as the Worlds string has.
		for (int i = 0; i < splitUnlockedWorlds.Length; i++) {
			if (splitUnlockedWorlds[i] == "1") {
				//world is unlocked
                worldsObjects[i].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = true;
                // For unlocked worlds child 3 is shown and child 4 hidden; the locked branch does
                // the opposite.
                worldsObjects[i].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = false;
				
				string[] worldAttributes = PlayerPrefs.GetString("World" + (i+1).ToString()).Split(',');
				int worldStars = 0;

				for (int j = 0; j < worldAttributes.Length; j++) {
					// Every pair needs a number after '='; 20 pairs at 3 stars each reach the 60
					// shown.
					worldStars+=short.Parse(worldAttributes[j].Split('=')[1]);
				}
				worldsObjects[i].transform.GetChild (0).GetComponent <TextMesh>().text = worldStars.ToString () + " / 60";
				totalStarsNumber+=worldStars;
			} else {
				//world is locked
                worldsObjects[i].transform.GetChild(3).GetComponent<SpriteRenderer>().enabled = false;
                worldsObjects[i].transform.GetChild(4).GetComponent<SpriteRenderer>().enabled = true;

				// Index 0 is world 1 and has no text here; worlds 2 to 5 name the previous world
				// and its requirement value, so world 2 reads "World 1 & " followed by
				// worldRequirements_2.
				if (i == 1) {
					worldsObjects[i].transform.GetChild (0).GetComponent <TextMesh>().text = "World 1 & " + GlobalVariables.worldRequirements_2.ToString();
				} else if (i == 2) {
					worldsObjects[i].transform.GetChild (0).GetComponent <TextMesh>().text = "World 2 & " + GlobalVariables.worldRequirements_3.ToString();
				} else if (i == 3) {
					worldsObjects[i].transform.GetChild (0).GetComponent <TextMesh>().text = "World 3 & " + GlobalVariables.worldRequirements_4.ToString();
				} else if (i == 4) {
					worldsObjects[i].transform.GetChild (0).GetComponent <TextMesh>().text = "World 4 & " + GlobalVariables.worldRequirements_5.ToString();
				}

				// Only locked worlds get this font size; unlocked ones keep the scene's size.
				worldsObjects[i].transform.GetChild (0).GetComponent <TextMesh>().fontSize = 60;
			}
		}

		GameObject.Find ("StarsNumberPanel").transform.position = new Vector3(Camera.main.ViewportToWorldPoint (new Vector3 (1.0f, 0.0f, 0.0f)).x, Camera.main.ViewportToWorldPoint (new Vector3 (0.0f, 1.0f, 0.0f)).y, transform.position.z);

		// Locked worlds add nothing to this total.
		totalStars.GetComponent <TextMesh>().text = totalStarsNumber.ToString ();
	}
}
