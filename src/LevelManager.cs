/*
 * Runs one level. Awake loads the level through WorldLevelLoadFromXml and removes tutorial objects
 * when they are not needed, and Start resets shared per-run state. Update then watches for a
 * crash, an empty battery or GlobalVariables.finish and shows the matching popup once. Other
 * scripts read its statics popupActive and starsCollected.
 */
using UnityEngine;
using System.Collections;

public class LevelManager : MonoBehaviour
{
	public GameObject player;
	public static bool popupActive = false;
	public GameObject gameOver;
	public GameObject finishLevel;
	public GameObject battery;
	public bool popupOnce = false;
	public GameObject buttonsGameOver;
	public GameObject buttonsContinue;

	public float tempSpeed;
	
	public GameObject fireworks;
	public GameObject highscoreAnimation;

	public GameObject gameOverMeterText;
	public GameObject finishMeterText;
	private GameObject pauseButton;

	public static int starsCollected = 0;

	/// <summary>
	/// These are the world-number sprites FinishLevel shows when world 2, 3, 4 or 5 is unlocked.
	/// </summary>
	public Sprite two;
	public Sprite three;
	public Sprite four;
	public Sprite five;

	void Awake(){
				player = GameObject.FindGameObjectWithTag ("Player");

				// Tutorial objects stay only on world 1 level 1 while the Tutorial pref is not 1,
				// and are destroyed everywhere else.
				if (GlobalVariables.activeLevel != 1 || GlobalVariables.activeWorld != 1 || PlayerPrefs.GetInt ("Tutorial") == 1) {


						GameObject[] tutorialObj = GameObject.FindGameObjectsWithTag ("Tutorial");

						foreach (GameObject g in tutorialObj) {
								Destroy (g);
						}
				}


		GameObject.Find ("LevelWorldLoader").GetComponent<WorldLevelLoadFromXml> ().LoadLevel (GlobalVariables.activeWorld, GlobalVariables.activeLevel);

		// Reset in Awake so the count starts from 0 for this level. FinishLevel reads it when the
		// level ends.
		starsCollected = 0;
	}

	void Start () {
		popupActive = false;
		tempSpeed = GlobalVariables.speed;
		GlobalVariables.driveDistance = 0;
		pauseButton = GameObject.Find("PauseButton");

		GlobalVariables.finish = false;
	}
	
	IEnumerator PopupWait (float delay) {
		yield return new WaitForSeconds(delay);
		gameOver.animation["PopupArriving"].speed = 1.0f;
		gameOver.animation.Play("PopupArriving");
	}

	IEnumerator FinishLevelWait (float delay) {
		yield return new WaitForSeconds(delay);
		finishLevel.animation["PopupArriving"].speed = 1.0f;
		finishLevel.animation.Play("PopupArriving");
	}

	IEnumerator HighscoreWait (float delay) {
		yield return new WaitForSeconds(delay);
		if (SoundManager.sound)SoundManager.highscoreSound.audio.Play();
		fireworks.particleSystem.Play();
	}


	void Update () {

		// Death and battery index 0 both lead to the game-over popup. popupOnce makes this run one
		// time, because Update sees the same state on every later frame.
		if (player.GetComponent<CarMovement>().dead == true || battery.GetComponent<BatteryScript>().lastBatteryBarIndex == 0) {


			if (popupOnce == false) {
								if (battery.GetComponent<BatteryScript>().lastBatteryBarIndex == 0) {
										// Marking the car dead keeps later frames in this branch
										// rather than the finish branch.
										player.GetComponent<CarMovement>().dead = true;
										gameOver.transform.Find("GameOverText").GetComponent<TextMesh>().text = "BATTERY EXHAUSTED";
					gameOver.transform.Find("GameOverText").GetComponent<TextMesh>().characterSize = 0.038f;
										if (SoundManager.sound)SoundManager.batteryExhaustedSound.audio.Play();
					SoundManager.carEngineSound.audio.Stop();
								} else {
										gameOver.transform.Find ("GameOverText").GetComponent<TextMesh> ().text = "GAME OVER";
										if (SoundManager.sound)SoundManager.carCrashSound.audio.Play();
					SoundManager.carEngineSound.audio.Stop();
								}
								gameOverMeterText.GetComponent<TextMesh> ().text = GlobalVariables.driveDistance.ToString ();
					buttonsContinue.gameObject.SetActive(false);
					buttonsGameOver.gameObject.SetActive(true);
					StartCoroutine (PopupWait (0.7f));
					popupOnce = true;
				// The popup arrives 0.7 s later. Pause input is blocked through its collider, and
				// an interstitial is requested with argument 2.
				pauseButton.GetComponent<BoxCollider>().enabled = false;
				GlobalVariables.gamesInSession++;
				ZenvirixCMS.Instance.ShowInterstitial(2);
						}
		} else {
				// A finish counts only while the car is alive. The popup comes after 1.5 s, and
				// with three stars the highscore sound and fireworks follow after 2 s.
				if (player.GetComponent<CarMovement>().dead == false && GlobalVariables.finish) {
						if (popupOnce == false) {

							finishMeterText.GetComponent<TextMesh> ().text = GlobalVariables.driveDistance.ToString ();

							if(LevelManager.starsCollected == 3){
								StartCoroutine(HighscoreWait(2f));
							}

								StartCoroutine (FinishLevelWait (1.5f));
							if (SoundManager.sound)SoundManager.carEngineSound.audio.Stop();

								popupOnce = true;	
						}
				}
		}
	}
}
