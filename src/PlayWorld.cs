/*
 * A world card that reacts only to a short tap, released within 0.5 seconds and 50 pixels of the
 * press. It then stores the world number from the object name. If the Worlds save marks that world
 * unlocked, it keeps asking the fader every frame to go to level selection.
 */
using UnityEngine;

/*PLAY WORLD SCRIPT
 On a short tap select the world and, if it is unlocked, go to level selection*/

public class PlayWorld : MonoBehaviour {

	Animator anim;

	bool pressed;
	bool playWorldPressed;

	float time;		//used for input swipe

	Vector2 fingerStartPos = Vector2.zero;	
	float fingerStartTime;

	void Start () {
		pressed = false;
	}

	void OnMouseDown() {
		fingerStartTime = Time.time;
		fingerStartPos = Input.mousePosition;
		
		pressed = true;

		time = Time.time;
	}

	void OnMouseExit() {
		pressed = false;
	}

	void OnMouseUp() {
		// Movement of 50 pixels or more on either axis counts as a drag, so a 60-pixel horizontal
		// slide cancels the tap.
		if (!(Mathf.Abs (fingerStartPos.x - Input.mousePosition.x) < 50f && (Mathf.Abs (fingerStartPos.y - Input.mousePosition.y) < 50f))) {
			pressed = false;
		}
		
		if (pressed && Time.time - time < 0.5f) {
			pressed = false;
		
			if (SoundManager.sound) {
				SoundManager.buttonSound.audio.Play();	
			}
		
			GlobalVariables.activeWorld = int.Parse (name.Split ('_')[1]);
			string unlockedWorlds;
		
			unlockedWorlds = PlayerPrefs.GetString ("Worlds");
		
			// activeWorld is 1-based and the Worlds list 0-based, so world 3 reads entry 2;
			// activeWorld stays set even when the world is locked.
			if (unlockedWorlds.Split (',')[GlobalVariables.activeWorld - 1] == "1") {
				playWorldPressed = true;
			}
		}

	}

	void Update() {
		if (playWorldPressed) {
			GameObject.Find ("ScreenFader").GetComponent <SceneFadeInOut>().EndWorldSelectToLevelSelectScene();
		}
	}

}
