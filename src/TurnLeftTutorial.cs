/*
 * A one-time track trigger that teaches turning left. When the player enters it, the game pauses,
 * car movement is switched off and a tap prompt animates in. The next click on the left half of
 * the screen restores play, moves the car one lane left, hides the prompt and destroys the
 * trigger. Once PlayerPrefs marks the tutorial done, the trigger removes itself in Awake.
 */
using UnityEngine;

/*TURN LEFT TUTORIAL
 Tutorial to learn how to turn to the left lane */

public class TurnLeftTutorial : MonoBehaviour {

	public bool canTurnLeft;

	GameObject player;

	Animator anim;

	GameObject tapToTurnPopup;

	void Awake() {
		// A Tutorial value of 1 means the tutorial has already been completed.
		if (PlayerPrefs.GetInt ("Tutorial") == 1) {
			Destroy (gameObject);	
		}
	}

	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");

		// The car's first child holds the Animator used for the turn animation.
		anim = player.transform.GetChild (0).GetComponent<Animator> ();

		tapToTurnPopup = GameObject.Find ("TurnLeftTutorialClickHolder").transform.GetChild (0).gameObject;
	}

	void OnTriggerEnter (Collider col) {
		if (col.tag == "Player") {
			GlobalVariables.gamePaused = true;
			GlobalVariables.gameStarted = false;
			// With CarMovement disabled the car stays frozen until the matching tap.
			col.GetComponent <CarMovement>().enabled = false;

			tapToTurnPopup.animation["TutorialClick"].speed = 1;
			tapToTurnPopup.animation["TutorialClick"].normalizedTime = 0f;
			tapToTurnPopup.animation.Play();

			if (SoundManager.sound) {
				SoundManager.menuAppearSound.audio.Play();
			}

			canTurnLeft = true;
		}
	}

	void Update() {
		// Only a press on the left half counts; right-half presses are ignored while waiting.
		if (canTurnLeft && Input.GetMouseButtonDown(0) && Input.mousePosition.x < Screen.width/2){
			GlobalVariables.gamePaused = false;
			GlobalVariables.gameStarted = true;
			player.GetComponent <CarMovement>().enabled = true;

			player.GetComponent <CarMovement>().lane--;
			
			anim.Play("CarTurnLeft");

			if (SoundManager.sound) {
				SoundManager.carTurnSound.audio.Play();
			}
			
			canTurnLeft = false;
			
			// Maps the new lane to a target x: any lane at or below -1 goes to -lanesDistance,
			// lane 0 to 0, and above 0 to +lanesDistance; a left turn from lane 0 gives
			// -lanesDistance.
			if (player.GetComponent <CarMovement>().lane <= -1) {
				player.GetComponent <CarMovement>().newPosition_x = -player.GetComponent <CarMovement>().lanesDistance;
			} else if (player.GetComponent <CarMovement>().lane == 0) {
				player.GetComponent <CarMovement>().newPosition_x = 0;
			} else {
				player.GetComponent <CarMovement>().newPosition_x = player.GetComponent <CarMovement>().lanesDistance;
			}
 
			// Plays the prompt backwards from its end at five times speed so it leaves faster than
			// it came in.
			tapToTurnPopup.animation["TutorialClick"].speed = -5f;
			tapToTurnPopup.animation["TutorialClick"].normalizedTime = 1f;
			tapToTurnPopup.animation.Play();

			Vector3 startingPosition = tapToTurnPopup.transform.parent.transform.position;
			tapToTurnPopup.transform.parent.transform.position = startingPosition;

			// Removing the trigger means it cannot pause the game a second time.
			Destroy (gameObject);
		}

	}
}
