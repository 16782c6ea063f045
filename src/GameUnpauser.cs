/*
 * Toggles LevelManager.popupActive, and when that closes the popup it plays the countdown
 * animation. PlayMenuAppearSound plays the menu sound only when sound is on.
 */
using UnityEngine;

public class GameUnpauser : MonoBehaviour
{
	public GameObject countdownAnimation;

	void GameUnpause()
	{
		LevelManager.popupActive = !LevelManager.popupActive;

		if(LevelManager.popupActive == false){
			//Count down before pause ends
			countdownAnimation.animation.Play();
		}
	}

	void PlayMenuAppearSound(){
		if (SoundManager.sound)SoundManager.menuAppearSound.audio.Play();
	}
}
