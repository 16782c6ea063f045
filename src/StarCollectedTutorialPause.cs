/*
 * Pauses for the first-run tutorial when the Player reaches this trigger. It stops the car and
 * shows the collect-stars popup, then after 2 seconds resumes play, hides the popup, records the
 * Tutorial pref and destroys itself. Once the pref is 1, Awake removes the object before it can
 * trigger.
 */
using UnityEngine;
using System.Collections;

public class StarCollectedTutorialPause : MonoBehaviour
{
	private GameObject player;
	private GameObject collectStarsPopup;

	void Awake(){
		if (PlayerPrefs.GetInt("Tutorial") == 1) {
						Destroy (this.gameObject);
				}
	}

	void Start () {
		player = GameObject.FindGameObjectWithTag("Player");
		collectStarsPopup = GameObject.Find ("TutorialStarHolder").transform.GetChild (0).gameObject;
	}

	IEnumerator StarCollected()
	{
		yield return new WaitForSeconds(2f);

		GlobalVariables.gamePaused = false;
		GlobalVariables.gameStarted = true;

		player.GetComponent<CarMovement>().enabled = true;
		player.GetComponent<CarMovement>().tutorial = false;

		// Negative speed starting from normalizedTime 1 plays the same clip backward, five times
		// faster, to hide the popup.
		collectStarsPopup.animation["TutorialBattery"].speed = -5f;
		collectStarsPopup.animation["TutorialBattery"].normalizedTime = 1f;
		collectStarsPopup.animation.Play();
		if (SoundManager.sound)SoundManager.menuAppearSound.audio.Play();

		// Setting Tutorial to 1 also makes LevelManager destroy tutorial objects on later loads.
		PlayerPrefs.SetInt ("Tutorial", 1);

		Destroy (this.gameObject);
	}

	void OnTriggerEnter (Collider col) {
		if (col.tag == "Player"){
			//Set game paused 
			GlobalVariables.gamePaused = true;
			GlobalVariables.gameStarted = false;

			//Stop car from moving
			col.GetComponent<CarMovement>().enabled = false;

			//Pop in Collect Star tutorial
			collectStarsPopup.animation["TutorialBattery"].speed = 1f;
			collectStarsPopup.animation["TutorialBattery"].normalizedTime = 0f;
			collectStarsPopup.animation.Play();
			if (SoundManager.sound)SoundManager.menuAppearSound.audio.Play();

			//Start coroutine
			StartCoroutine(StarCollected());

		}
	}
}
