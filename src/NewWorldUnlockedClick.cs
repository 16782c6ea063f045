using UnityEngine;

/*NEW WORLD UNLOCKED CLICK
 When you click on new world notification, reverse their popup animation*/

public class NewWorldUnlockedClick : MonoBehaviour {

	GameObject unlockedWorldAnimationHolder;

	void Awake() {
		unlockedWorldAnimationHolder = GameObject.Find ("WorldUnlockedImageHolder").transform.parent.gameObject;
	}

	/// <summary>
	/// Reversing from normalizedTime 1 plays the popup out backwards.
	/// </summary>
	void OnMouseDown() {
		unlockedWorldAnimationHolder.animation["Worldunlocked"].speed = -1;
		unlockedWorldAnimationHolder.animation["Worldunlocked"].normalizedTime = 1f;
		unlockedWorldAnimationHolder.animation.Play();

		// Re-enables every Button-tagged collider the popup had blocked.
		GameObject[] buttons = GameObject.FindGameObjectsWithTag("Button");
		foreach (GameObject button in buttons) {
			button.GetComponent <BoxCollider>().enabled = true;
		}
	}
}
