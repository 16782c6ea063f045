/*
 * Fits a tutorial tap prompt to the screen shape at Start. It scales the object by the main
 * camera's aspect relative to 1.77. It then places the object horizontally through the additional
 * camera's viewport, just right of centre (0.51) for the left-turn holder and just left (0.49) for
 * any other object. Narrower screens also move it lower.
 */
using UnityEngine;

/*TIME TRIAL TUTORIAL SCALE AND POSITIONING
 Change position and scale of tutorial images depending on screen resolution ratio*/

public class TutorialScaleAndPositioning : MonoBehaviour {

	void Start () {
		Camera additionalCamera = GameObject.Find ("AdditionalCamera").GetComponent <Camera> ();
		
		Vector3 scaleTo = transform.localScale;
		
		// A 1.5 aspect scales by 1.5/1.77, about 0.85; anything wider than 1.77 enlarges.
		scaleTo *= Camera.main.aspect / 1.77f;
		
		// There are three bands: 1.77 and above keeps y, 1.5 up to 1.77 lowers it by 0.3, and
		// below 1.5 lowers it by 1.0.
		if (Camera.main.aspect >= 1.77f) {
			if (transform.name == "TurnLeftTutorialClickHolder") {
				transform.position = new Vector3 (additionalCamera.ViewportToWorldPoint (new Vector3 (0.51f, 1.0f, 0.0f)).x, transform.position.y, transform.position.z);
			} else {
				transform.position = new Vector3 (additionalCamera.ViewportToWorldPoint (new Vector3 (0.49f, 1.0f, 0.0f)).x, transform.position.y, transform.position.z);
			}
		} else if (Camera.main.aspect >= 1.5f) {
			if (transform.name == "TurnLeftTutorialClickHolder") {
				transform.position = new Vector3 (additionalCamera.ViewportToWorldPoint (new Vector3 (0.51f, 1.0f, 0.0f)).x, transform.position.y - 0.3f, transform.position.z);
			} else {
				transform.position = new Vector3 (additionalCamera.ViewportToWorldPoint (new Vector3 (0.49f, 1.0f, 0.0f)).x, transform.position.y - 0.3f, transform.position.z);
			}
		} else {
			if (transform.name == "TurnLeftTutorialClickHolder") {
				transform.position = new Vector3 (additionalCamera.ViewportToWorldPoint (new Vector3 (0.51f, 1.0f, 0.0f)).x, transform.position.y - 1.0f, transform.position.z);
			} else {
				transform.position = new Vector3 (additionalCamera.ViewportToWorldPoint (new Vector3 (0.49f, 1.0f, 0.0f)).x, transform.position.y - 1.0f, transform.position.z);
			}
		}
		
		// Scale is applied after positioning; the placement above uses only the position.
		transform.localScale = scaleTo;
	}	
}
