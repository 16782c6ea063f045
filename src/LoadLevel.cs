/*
 * A level button shrinks and clicks on press. On release, if the pointer never left it, it stores
 * the level number from its name and starts the scene fade.
 */
using UnityEngine;

/*SELECT LEVEL SCRIPT
 Animate level item on click and go to start level on mouse up*/

public class LoadLevel : MonoBehaviour {

	Animator anim;

	bool pressed;
	bool loadLevelPressed;

	void Start () {
		pressed = false;
	}

	void OnMouseDown() {
		pressed = true;

		transform.localScale = new Vector3 (0.75f, 0.75f, 0);

		if (SoundManager.sound) {
			SoundManager.buttonSound.audio.Play();	
		}
	}

	void OnMouseExit() {
		pressed = false;

		transform.localScale = new Vector3 (0.9f, 0.9f, 0);
	}

	void OnMouseUp() {
		// The object name must hold the level number after an underscore, so "Level_7" gives 7.
		string levelIndex = name.Split('_')[1];

		transform.localScale = new Vector3 (0.9f, 0.9f, 0);

		if (pressed) {
			GlobalVariables.activeLevel = int.Parse (levelIndex);

			loadLevelPressed = true;

			pressed = false;
		}
	}

	void Update() {
		// loadLevelPressed is never cleared, so EndScene is called every frame after release.
		if (loadLevelPressed) {
			GameObject.Find ("ScreenFader").GetComponent <SceneFadeInOut>().EndScene();
		}
	}

}
