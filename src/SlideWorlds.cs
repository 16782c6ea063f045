/*
 * Slides the row of five world cards so the selected one is centred. Start snaps to the world in
 * GlobalVariables.activeWorld. After that, while lerping is true, each frame eases the position
 * toward the stop for worldIndex and enables that world's collider. Swipe changes worldIndex and
 * toggles lerping.
 */
using UnityEngine;

/*SLIDE WORLDS SCRIPT 
Links with the Swipe script, used for move world horizontally */

public class SlideWorlds : MonoBehaviour {

	public float smooth;

	Vector3 newPosition;

	Vector3 worldPosition_1;
	Vector3 worldPosition_2;
	Vector3 worldPosition_3;
	Vector3 worldPosition_4;
	Vector3 worldPosition_5;

	BoxCollider[] worldsColliders;

	public int worldIndex;

	public bool lerping;

	void Awake() {
		// Stops are 8.5 units apart, from 0 for world 1 to -34 for world 5.
		worldPosition_1 = new Vector3 (0f, 0f, 0);
		worldPosition_2 = new Vector3 (-8.5f, 0f, 0f);
		worldPosition_3 = new Vector3 (-17.0f, 0f, 0f);
		worldPosition_4 = new Vector3 (-25.5f, 0f, 0);
		worldPosition_5 = new Vector3 (-34.0f, 0f, 0);
		
		worldsColliders = this.transform.GetComponentsInChildren <BoxCollider>();
	}
	
	void Start () {
		worldIndex = GlobalVariables.activeWorld; 
		
		switch (worldIndex) {
		case 1:
			transform.position = worldPosition_1;
			break;
		case 2:
			transform.position = worldPosition_2;
			break;
		case 3 :
			transform.position = worldPosition_3;
			break;
		case 4 :
			transform.position = worldPosition_4;
			break;
		case 5 :
			transform.position = worldPosition_5;
			break;
		default :
			transform.position = worldPosition_1;
			break;
		}
	}
	
	void ChangeWorld() {
		
		switch (worldIndex) {
		case 1:
			newPosition = worldPosition_1;
			break;
		case 2:
			newPosition = worldPosition_2;
			break;
		case 3 :
			newPosition = worldPosition_3;
			break;
		case 4 :
			newPosition = worldPosition_4;
			break;
		case 5 :
			newPosition = worldPosition_5;
			break;
		default :
			newPosition = worldPosition_1;
			break;
		}
		// worldIndex must be 1 to 5 here; the switch falls back to world 1 for other values, but
		// this index would not. It also takes the children's colliders to be in world order.
		worldsColliders[worldIndex-1].enabled = true;

		// Covers a fraction smooth*deltaTime of the remaining gap each frame, so the approach
		// slows near the stop; smooth 10 at 60 fps closes about a sixth per frame.
		transform.position = Vector3.Lerp (transform.position, newPosition, smooth * Time.deltaTime);
	}

	public void ChangeLerpingToFalse() {
		lerping = false;
	}

	public void ChangeLerpingToTrue() {
		lerping = true;
	}

	void Update() {
		if (lerping) {
			ChangeWorld();
		}
	}

}
