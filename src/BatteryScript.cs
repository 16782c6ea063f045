using UnityEngine;

/// <summary>
/// The battery display: each child is a bar. While the game runs one bar goes off every
/// bateryLevelLossTime seconds until the finish or a crash; lastBatteryBarIndex is the number of
/// bars still lit, and 0 is game over for LevelManager.
/// </summary>
public class BatteryScript : MonoBehaviour
{
	public int lastBatteryBarIndex;
	public float bateryLevelLossTime;

	float timer;
	CarMovement car;

	void Start () {
		car = GameObject.FindGameObjectWithTag ("Player").GetComponent<CarMovement> ();
		Recharge ();
	}

	void Update () {
		if (!GlobalVariables.gameStarted || GlobalVariables.gamePaused || lastBatteryBarIndex == 0 || GlobalVariables.finish || car.dead) return;

		timer += Time.deltaTime;
		if (timer >= bateryLevelLossTime) {
			timer = 0;
			lastBatteryBarIndex--;
			transform.GetChild (lastBatteryBarIndex).GetComponent<SpriteRenderer> ().enabled = false;

			if (lastBatteryBarIndex == 1 && SoundManager.sound) SoundManager.batteryLowSound.audio.Play ();
		}
	}

	/// <summary>
	/// Lights every bar and restarts the count.
	/// </summary>
	public void Recharge () {
		lastBatteryBarIndex = transform.childCount;
		for (int i = 0; i < lastBatteryBarIndex; i++) {
			transform.GetChild (i).GetComponent<SpriteRenderer> ().enabled = true;
		}
		timer = 0;
	}
}
