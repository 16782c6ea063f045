using UnityEngine;

/// <summary>
/// Drives the Player car forward down three lanes. A tap on the left or right half of the screen
/// changes lane; stars, batteries and obstacles are handled as the car enters them.
/// </summary>
public class CarMovement : MonoBehaviour
{
	public bool dead;
	public bool tutorial;

	public int lane;						// -1 left, 0 middle, 1 right
	public float newPosition_x;
	public float lanesDistance = 2.5f;
	public float laneChangeSpeed = 10f;

	float startPosition_z;
	Animator anim;
	GameObject battery;

	void Start () {
		GlobalVariables.speed = GlobalVariables.startSpeed;
		GlobalVariables.gameStarted = true;
		GlobalVariables.gamePaused = false;

		// The same test as LevelManager's for keeping the tutorial objects.
		tutorial = GlobalVariables.activeWorld == 1 && GlobalVariables.activeLevel == 1 && PlayerPrefs.GetInt ("Tutorial") != 1;

		startPosition_z = transform.position.z;
		anim = transform.GetChild (0).GetComponent<Animator> ();
		battery = GameObject.Find ("Battery");
		if (SoundManager.sound) SoundManager.carEngineSound.audio.Play ();
	}

	void Update () {
		if (dead || GlobalVariables.gamePaused) return;

		// During the tutorial only the tutorial triggers change lane.
		if (!tutorial && Input.GetMouseButtonDown (0)) {
			if (Input.mousePosition.x < Screen.width / 2 && lane > -1) {
				lane--;
				anim.Play ("CarTurnLeft");
				if (SoundManager.sound) SoundManager.carTurnSound.audio.Play ();
			} else if (Input.mousePosition.x > Screen.width / 2 && lane < 1) {
				lane++;
				anim.Play ("CarTurnRight");
				if (SoundManager.sound) SoundManager.carTurnSound.audio.Play ();
			}
			newPosition_x = lane * lanesDistance;
		}

		Vector3 position = transform.position;
		position.x = Mathf.MoveTowards (position.x, newPosition_x, laneChangeSpeed * Time.deltaTime);
		position.z += GlobalVariables.speed * Time.deltaTime;
		transform.position = position;

		GlobalVariables.driveDistance = (int)(position.z - startPosition_z);
	}

	void OnTriggerEnter (Collider col) {
		if (col.tag == "Star") {
			LevelManager.starsCollected++;
			if (SoundManager.sound) {
				if (LevelManager.starsCollected == 1) SoundManager.starOne.audio.Play ();
				else if (LevelManager.starsCollected == 2) SoundManager.starTwo.audio.Play ();
				else SoundManager.starThree.audio.Play ();
			}
			Destroy (col.gameObject);
		} else if (col.tag == "Battery") {
			battery.GetComponent<BatteryScript> ().Recharge ();
			if (SoundManager.sound) SoundManager.batteryCollectSound.audio.Play ();
			Destroy (col.gameObject);
		} else if (col.tag == "Obstacle") {
			// LevelManager shows the game over.
			dead = true;
		}
	}
}
