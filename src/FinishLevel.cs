/*
 * Ends a level when the Player enters this trigger: it freezes the car and camera, records the
 * result in PlayerPrefs, may unlock the next world and animates the earned stars. Progress is
 * stored as strings. "WorldN" holds one comma-separated "flag=stars" entry per level, "Worlds"
 * holds one 0/1 flag per world, and "Level20_N" tracks the boss level of world N through "00",
 * "10" and "11". SavePassedLevel saves the level entry before UnlockWorldCheck reads those prefs
 * back.
 */
using UnityEngine;
using System.Collections;

public class FinishLevel : MonoBehaviour
{
	private GameObject finishStar1;
	private GameObject finishStar2;
	private GameObject finishStar3;
	private GameObject UnlockWorldAnimation;
	private GameObject levelManager;

	void Start(){
		finishStar1 = GameObject.Find ("FinishStar1");
		finishStar2 = GameObject.Find ("FinishStar2");
		finishStar3 = GameObject.Find ("FinishStar3");
		levelManager = GameObject.Find ("LevelManager");
		UnlockWorldAnimation = GameObject.Find ("NewWorldUnlockedAnimationHolder");
	}


	/// <summary>
	/// Sums the stars part, after '=', of every entry in World1 through World5. Every entry must
	/// contain '=', otherwise index [1] throws. For example, "1=3,1=2,0=0" adds 5.
	/// </summary>
	int CountTotalStars () {
		int totalStars = 0;
		
		// accumulate totalStars
		for(int i = 1; i < 6; i++) {
			string worldInfo = PlayerPrefs.GetString("World" + i.ToString());
			string[] listInfo = worldInfo.Split(',');
			
			for (int x = 0; x < listInfo.Length; x++) {
				totalStars += short.Parse(listInfo[x].Split('=')[1]);
			}
		}
		
		return totalStars;
	}

	/// <summary>
	/// Delays the new-world animation by 4 seconds of scaled game time after the unlock has been
	/// saved.
	/// </summary>
	IEnumerator WorldUnlockedAnimation(){
		yield return new WaitForSeconds(4f);
		UnlockWorldAnimation.animation.Play ();
	}

	void UnlockWorldCheck () {
		// get current unlock info
		string [] worldPref = PlayerPrefs.GetString("Worlds").Split(',');
		
		// get last unlocked world
		int lastUnlockedWorld = -1;
		// Finds the last index whose flag is "1" and is followed by "0". For "1,1,0,0,0" that is
		// 1, so case 1 decides whether world 3 opens. The bound check keeps worldPref[i + 1]
		// inside the array.
		for (int i = 0; i < worldPref.Length; i++) {
			if (i + 1 < worldPref.Length && worldPref [i] == "1" && worldPref [i + 1] == "0") {
				lastUnlockedWorld = i;
			}
		}
		
		// When no "1" is followed by a "0", for example "1,1,1,1,1", the result falls to case 4
		// and nothing is unlocked.
		if (lastUnlockedWorld == -1) {
			lastUnlockedWorld = 4;
		}
		
		// based on last unlocked world do the job
		switch (lastUnlockedWorld) {
		// Each case needs three things: the current world's 20th entry (index 19) has flag "1",
		// the total stars reach the next world's requirement, and the boss state is "10". Moving
		// the boss state to "11" first means the unlock runs only once.
		case 0:
			if (
				PlayerPrefs.GetString ("World1").Split (',') [19].Split ('=') [0] == "1"
				&& CountTotalStars () >= GlobalVariables.worldRequirements_2
				&& PlayerPrefs.GetString ("Level20_1") == "10") {
				PlayerPrefs.SetString ("Level20_1", "11");
				
				// open next world
				string nextWorldPref = PlayerPrefs.GetString ("World2");
				string[] nextWorldList = nextWorldPref.Split (',');
				// Only a locked first level of the next world becomes "1=0". An already open one
				// keeps its stars.
				if (nextWorldList [0].Split ('=') [0] == "0")
					nextWorldList [0] = "1=0";
				string newNextWorld = string.Join (",", nextWorldList);
				PlayerPrefs.SetString ("World2", newNextWorld);
				
				// save world status
				if (worldPref [1] == "0")
					worldPref [1] = "1";
				PlayerPrefs.SetString ("Worlds", string.Join (",", worldPref));


				GameObject.Find ("UnlockedWorldNumber").GetComponent<SpriteRenderer>().sprite = levelManager.GetComponent<LevelManager>().two;

				//Disable Buttons
				GameObject[] buttonsObjs = GameObject.FindGameObjectsWithTag("Button");
				foreach (GameObject g in buttonsObjs) {
					// Colliders on every Button-tagged object are turned off while the unlock
					// animation plays, and this class does not turn them back on.
					g.GetComponent<BoxCollider>().enabled = false;
				}

				//New World Unlocked
				StartCoroutine(WorldUnlockedAnimation());

				// print output
				Debug.Log ("Unlocked WORLD 2");
			}
			break;
			
		// Cases 1 to 3 repeat case 0 for worlds 3, 4 and 5, each with its own requirement, boss
		// key and sprite.
		case 1:
			if (
				PlayerPrefs.GetString ("World2").Split (',') [19].Split ('=') [0] == "1"
				&& CountTotalStars () >= GlobalVariables.worldRequirements_3
				&& PlayerPrefs.GetString ("Level20_2") == "10") {
				PlayerPrefs.SetString ("Level20_2", "11");
				
				// open next world
				string nextWorldPref = PlayerPrefs.GetString ("World3");
				string[] nextWorldList = nextWorldPref.Split (',');
				if (nextWorldList [0].Split ('=') [0] == "0")
					nextWorldList [0] = "1=0";
				string newNextWorld = string.Join (",", nextWorldList);
				PlayerPrefs.SetString ("World3", newNextWorld);
				
				// save world status
				if (worldPref [2] == "0")
					worldPref [2] = "1";
				PlayerPrefs.SetString ("Worlds", string.Join (",", worldPref));

				
				GameObject.Find ("UnlockedWorldNumber").GetComponent<SpriteRenderer>().sprite = levelManager.GetComponent<LevelManager>().three;

				//Disable Buttons
				GameObject[] buttonsObjs = GameObject.FindGameObjectsWithTag("Button");
				foreach (GameObject g in buttonsObjs) {
					g.GetComponent<BoxCollider>().enabled = false;
				}
				
				//New World Unlocked
				StartCoroutine(WorldUnlockedAnimation());


				// print output
				Debug.Log ("Unlocked WORLD 3");
			}
			break;
			
		case 2:
			if (
				PlayerPrefs.GetString ("World3").Split (',') [19].Split ('=') [0] == "1"
				&& CountTotalStars () >= GlobalVariables.worldRequirements_4
				&& PlayerPrefs.GetString ("Level20_3") == "10") {
				PlayerPrefs.SetString ("Level20_3", "11");
				
				// open next world
				string nextWorldPref = PlayerPrefs.GetString ("World4");
				string[] nextWorldList = nextWorldPref.Split (',');
				if (nextWorldList [0].Split ('=') [0] == "0")
					nextWorldList [0] = "1=0";
				string newNextWorld = string.Join (",", nextWorldList);
				PlayerPrefs.SetString ("World4", newNextWorld);
				
				// save world status
				if (worldPref [3] == "0")
					worldPref [3] = "1";
				PlayerPrefs.SetString ("Worlds", string.Join (",", worldPref));

				
				GameObject.Find ("UnlockedWorldNumber").GetComponent<SpriteRenderer>().sprite = levelManager.GetComponent<LevelManager>().four;

				//Disable Buttons
				GameObject[] buttonsObjs = GameObject.FindGameObjectsWithTag("Button");
				foreach (GameObject g in buttonsObjs) {
					g.GetComponent<BoxCollider>().enabled = false;
				}
				
				//New World Unlocked
				StartCoroutine(WorldUnlockedAnimation());


				// print output
				Debug.Log ("Unlocked WORLD 4");
			}
			break;
			
		case 3:
			if (
				PlayerPrefs.GetString ("World4").Split (',') [19].Split ('=') [0] == "1"
				&& CountTotalStars () >= GlobalVariables.worldRequirements_5
				&& PlayerPrefs.GetString ("Level20_4") == "10") {
				PlayerPrefs.SetString ("Level20_4", "11");
				
				// open next world
				string nextWorldPref = PlayerPrefs.GetString ("World5");
				string[] nextWorldList = nextWorldPref.Split (',');
				if (nextWorldList [0].Split ('=') [0] == "0")
					nextWorldList [0] = "1=0";
				string newNextWorld = string.Join (",", nextWorldList);
				PlayerPrefs.SetString ("World5", newNextWorld);
				
				// save world status
				if (worldPref [4] == "0")
					worldPref [4] = "1";
				PlayerPrefs.SetString ("Worlds", string.Join (",", worldPref));

				
				GameObject.Find ("UnlockedWorldNumber").GetComponent<SpriteRenderer>().sprite = levelManager.GetComponent<LevelManager>().five;

				//Disable Buttons
				GameObject[] buttonsObjs = GameObject.FindGameObjectsWithTag("Button");
				foreach (GameObject g in buttonsObjs) {
					g.GetComponent<BoxCollider>().enabled = false;
				}
				
				//New World Unlocked
				StartCoroutine(WorldUnlockedAnimation());

				// print output
				Debug.Log ("Unlocked WORLD 5");
			}
			break;
			
		case 4:
			// all worlds are unlocked
			Debug.Log ("alll worlds are unlocked");
			break;
		}
	}

	/// <summary>
	/// Levels are 1-based, so activeLevel 5 is list index 4.
	/// </summary>
	void SavePassedLevel(){
		string logLevelInfo = PlayerPrefs.GetString ("World" + GlobalVariables.activeWorld.ToString());
		string [] list = logLevelInfo.Split(',');

		// Keeps the best result: the entry is replaced only when the stored stars are fewer. A
		// stored "1=2" stays after a 1-star run and becomes "1=3" after a 3-star run.
		if (int.Parse (list [GlobalVariables.activeLevel - 1].Split ('=') [1]) < LevelManager.starsCollected) {
			list [GlobalVariables.activeLevel - 1] = "1=" + LevelManager.starsCollected.ToString ();
		}
		
		// boss level
		if (GlobalVariables.activeLevel == 20) {
			
			// Only the first pass of a boss level moves "00" to "10". A state of "10" or "11"
			// stays as it is.
			if (PlayerPrefs.GetString ("Level20_" + GlobalVariables.activeWorld.ToString ()) == "00")
				
				// just passed
				PlayerPrefs.SetString ("Level20_" + GlobalVariables.activeWorld.ToString (), "10");

			
		}
		
		// save current world state at the end
		string newWorld = string.Join(",", list);
		// This save must come before UnlockWorldCheck, which reads this world's string, including
		// the boss entry, from PlayerPrefs.
		PlayerPrefs.SetString ("World" + GlobalVariables.activeWorld.ToString(), newWorld);
		
		// extra check: have all levels in a world been passed and if next world state is 0
		UnlockWorldCheck ();
		
		// unlock new level
		if (GlobalVariables.activeLevel < 20)
			if (list [GlobalVariables.activeLevel].Split ('=') [0] == "0")
				list [GlobalVariables.activeLevel] = "1=0";
		
		// save world state again
		newWorld = string.Join (",", list);
		// The second save writes only this world's string, so the World(N+1) and Worlds values
		// that UnlockWorldCheck may have set stay intact.
		PlayerPrefs.SetString ("World" + GlobalVariables.activeWorld.ToString(), newWorld);
	}

	/// <summary>
	/// Reveals as many finish stars as LevelManager.starsCollected after a 2.4 second wait. Each
	/// star enables its sprite, plays its animation, particles and sound, and stops the particles
	/// 0.4 seconds later, or 1 second when there is a single star. With 0 or more than 3 stars
	/// nothing is shown.
	/// </summary>
	IEnumerator EndLevelStarsAnimation() {  
		if (LevelManager.starsCollected == 1){
			yield return new WaitForSeconds(2.4f);
			finishStar1.GetComponent<SpriteRenderer>().enabled = true;
			finishStar1.animation.Play();
			finishStar1.transform.GetChild(0).particleSystem.Play();
			if (SoundManager.sound)SoundManager.starCollectSound.audio.Play();
			yield return new WaitForSeconds(1f);
			finishStar1.transform.GetChild(0).particleSystem.Stop();

		}else if (LevelManager.starsCollected == 2){
			yield return new WaitForSeconds(2.4f);
			finishStar1.GetComponent<SpriteRenderer>().enabled = true;
			finishStar1.animation.Play();
			finishStar1.transform.GetChild(0).particleSystem.Play();
			if (SoundManager.sound)SoundManager.starCollectSound.audio.Play();
			yield return new WaitForSeconds(0.4f);
			finishStar1.transform.GetChild(0).particleSystem.Stop();

			finishStar2.GetComponent<SpriteRenderer>().enabled = true;
			finishStar2.animation.Play();
			finishStar2.transform.GetChild(0).particleSystem.Play();
			if (SoundManager.sound)SoundManager.starCollectSound.audio.Play();
			yield return new WaitForSeconds(0.4f);
			finishStar2.transform.GetChild(0).particleSystem.Stop();


		}else if (LevelManager.starsCollected == 3){
			yield return new WaitForSeconds(2.4f);
			finishStar1.GetComponent<SpriteRenderer>().enabled = true;
			finishStar1.animation.Play();
			finishStar1.transform.GetChild(0).particleSystem.Play();
			if (SoundManager.sound)SoundManager.starCollectSound.audio.Play();
			yield return new WaitForSeconds(0.4f);
			finishStar1.transform.GetChild(0).particleSystem.Stop();
			
			finishStar2.GetComponent<SpriteRenderer>().enabled = true;
			finishStar2.animation.Play();
			finishStar2.transform.GetChild(0).particleSystem.Play();
			if (SoundManager.sound)SoundManager.starCollectSound.audio.Play();
			yield return new WaitForSeconds(0.4f);
			finishStar2.transform.GetChild(0).particleSystem.Stop();
			
			finishStar3.GetComponent<SpriteRenderer>().enabled = true;
			finishStar3.animation.Play();
			finishStar3.transform.GetChild(0).particleSystem.Play();
			if (SoundManager.sound)SoundManager.starCollectSound.audio.Play();
			yield return new WaitForSeconds(0.4f);
			finishStar3.transform.GetChild(0).particleSystem.Stop();
		}
	}

    /// <summary>
    /// Setting GlobalVariables.finish lets LevelManager.Update show the finish popup. The car
    /// script is disabled and its rigidbody is pushed with a force of 700 along world z.
    /// </summary>
    void OnTriggerEnter(Collider col){
        if (col.gameObject.tag == "Player"){
			Debug.Log ("Congratulations you finished level!");
			SoundManager.pandaBreaks.audio.Play();
			Camera.main.GetComponent<CameraTracksPlayer>().enabled = false;
			Camera.main.GetComponent<CameraEndLevelRotation>().enabled = true;
			GlobalVariables.finish = true;
			col.gameObject.GetComponent<CarMovement>().enabled = false;
			col.gameObject.rigidbody.AddForce(Vector3.forward * 700);
			col.gameObject.GetComponentInChildren<Animator>().SetTrigger("Finish");

			SavePassedLevel (); 
			StartCoroutine(EndLevelStarsAnimation());
        }
    }
}
