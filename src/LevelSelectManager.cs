/*
 * Sets up the level-select screen for the world in GlobalVariables.activeWorld. Awake reads that
 * world's PlayerPrefs string, a comma-separated list of "unlocked=stars" pairs, and walks it in
 * step with the levels array. Unlocked entries get their active and number sprites, up to three
 * star sprites and a clickable collider, while locked ones only lose the collider. It then pins
 * the stars panel to the top-right corner and shows the sum of all stars over 60.
 */
using UnityEngine;

/*LEVEL SELECT MANAGER
 Initialize scene from the level selection script*/

public class LevelSelectManager : MonoBehaviour {

	public GameObject scaleLevel;		//main object that has scale attribute
	public GameObject[] levels;			//all the levels on screen

	string worldAttributes;

	GameObject starsNumberPanel;		//panel when stars number is displayed

	void Awake() {

		starsNumberPanel = GameObject.Find ("StarsNumberPanel");

		// Screens narrower than 1.4 (a 4:3 screen is 1.33) shrink the level grid to 83% so it
		// fits; wider screens keep the scene's scale.
		if (Camera.main.aspect < 1.4f) {
			scaleLevel.transform.localScale = new Vector3 (0.83f, 0.83f, 1f);
		} 

		//get all data for current world
		worldAttributes = PlayerPrefs.GetString ("World" + GlobalVariables.activeWorld.ToString());

		string[] splitWorldAttributes = worldAttributes.Split(',');
		string[] splitLevelAttribute;

		// Indexes the saved pairs by level position, so the world string needs at least
		// levels.Length entries or this throws.
		for (int i = 0; i < levels.Length; i++) {
			splitLevelAttribute = splitWorldAttributes[i].Split ('=');
		
			if (splitLevelAttribute[0] == "1") {
				//Level is unlocked
				//Enable sprites and reanble box collider
				levels[i].transform.Find ("LevelActive").GetComponent <SpriteRenderer>().enabled = true;
				levels[i].transform.Find ("Numer1").GetComponent <SpriteRenderer>().enabled = true;
				if (levels[i].transform.Find ("Numer2") != null) {
					levels[i].transform.Find ("Numer2").GetComponent <SpriteRenderer>().enabled = true;
				}

				// The star count is matched as text, so any value other than "1", "2" or "3"
				// lights no stars.
				if (splitLevelAttribute[1] == "1") {
					levels[i].transform.Find ("Star1").GetComponent <SpriteRenderer>().enabled = true;
				} else if (splitLevelAttribute[1] == "2") {
					levels[i].transform.Find ("Star1").GetComponent <SpriteRenderer>().enabled = true;
					levels[i].transform.Find ("Star2").GetComponent <SpriteRenderer>().enabled = true;
				} else if (splitLevelAttribute[1] == "3") {
					levels[i].transform.Find ("Star1").GetComponent <SpriteRenderer>().enabled = true;
					levels[i].transform.Find ("Star2").GetComponent <SpriteRenderer>().enabled = true;
					levels[i].transform.Find ("Star3").GetComponent <SpriteRenderer>().enabled = true;
				}

				levels[i].transform.Find ("LevelInactive").GetComponent <SpriteRenderer>().enabled = false;

				levels[i].GetComponent <BoxCollider>().enabled = true;
			} else {
				// Locked levels keep whatever sprites the scene set; only the tap collider is
				// turned off.
				levels[i].GetComponent <BoxCollider>().enabled = false;
			}
		}

		//set stars number texts
		starsNumberPanel.transform.position = new Vector3(Camera.main.ViewportToWorldPoint (new Vector3 (1.0f, 0.0f, 0.0f)).x, Camera.main.ViewportToWorldPoint (new Vector3 (0.0f, 1.0f, 0.0f)).y, transform.position.z);

		// Every entry needs a number after '=' or short.Parse throws; "1=3,1=2,0=0" sums to 5.
		string[] tempList = PlayerPrefs.GetString ("World" + GlobalVariables.activeWorld.ToString()).Split(',');
		int totalStars = 0;

		foreach (string levelAttributes in tempList) {
			totalStars+=short.Parse (levelAttributes.Split('=')[1]);
		}

		// The 60 is fixed text, three stars for each of the 20 entries the world select screen
		// creates.
		starsNumberPanel.transform.GetChild (0).gameObject.GetComponent <TextMesh>().text = totalStars.ToString () + "/60";

	}

}
