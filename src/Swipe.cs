/*
 * Turns touches into world-select scrolling on the object that also holds SlideWorlds. While a
 * finger moves, the row follows it at 100 pixels per unit, clamped to -34..0, and world colliders
 * switch off once the drag passes 20 pixels. On release, a quick swipe steps worldIndex by one,
 * otherwise the nearest stop is picked from the position. Either way, SlideWorlds then resumes
 * easing there.
 */
using UnityEngine;

/*SWIPE SCRIPT
 Used with main Camera and help to swipe left/right -> change world */

public class Swipe : MonoBehaviour {
	
	Vector2 fingerStartPos = Vector2.zero;
	
	float fingerStartTime = 0;
	bool isSwipe = false;

	Vector3 oldPos;
	Vector3 newPos = new Vector3(0.0f, 0.0f, 0.0f);

	/// <summary>
	/// A flick needs both: more than 20 pixels in under 0.24 seconds.
	/// </summary>
	float minSwipeDist = 20f;
	float maxSwipeTime = 0.24f;

	bool pressed;

	public GameObject[] worlds;

	//this function is used when object is moving left/right to change active world
	void EnableActiveWorldCollider() {
		foreach (GameObject world in worlds) {
			world.transform.GetComponent <BoxCollider>().enabled = false;
		}

		// worldIndex is 1-based, hence the minus one.
		worlds[GetComponent <SlideWorlds>().worldIndex-1].GetComponent <BoxCollider>().enabled = true;
	}

	void DisableAllColliders() {
		foreach (GameObject world in worlds) {
			world.transform.GetComponent <BoxCollider>().enabled = false;
		}
	}

	/*UPDATE FUNCTION FOR TOUCH GESTURES (SWIPE AND MOVE)*/
	void Update() {
		if (Input.touchCount > 0) {
			// All touches share the same start fields, so a second finger beginning restarts the
			// drag state.
			foreach (Touch t in Input.touches) {
				switch (t.phase) {
				case TouchPhase.Began :
					isSwipe = true;
					fingerStartTime = Time.time;
					fingerStartPos = t.position;

					oldPos = transform.position;
					break;
				case TouchPhase.Stationary : //Stop the swipe of the first world, need to lock swipe from the start
					GetComponent <SlideWorlds>().ChangeLerpingToFalse();
					break;
				case TouchPhase.Moved :
					newPos = transform.position;
					// The offset is measured from where the touch began, not from the last frame:
					// a 250-pixel drag left puts the row 2.5 units left of oldPos.
					newPos.x = oldPos.x + (t.position.x - fingerStartPos.x)/100f;
					
					if (newPos.x < -34f) {
						newPos.x = -34f;
					} else if (newPos.x > 0) {
						newPos.x = 0;
					}
			
					transform.position = newPos;

					// Beyond 20 pixels the press is a drag, so no card can take a tap; within it,
					// only the current world's collider is on.
					if ((t.position - fingerStartPos).magnitude > minSwipeDist) {
						DisableAllColliders();
					} else {
						EnableActiveWorldCollider();
					}
					
					break;
				case TouchPhase.Canceled:
					isSwipe = false;
					break;
				case TouchPhase.Ended :
					float touchTime = Time.time - fingerStartTime;
			
					float swipeDist = (t.position - fingerStartPos).magnitude;

					if ((isSwipe && touchTime < maxSwipeTime) && swipeDist > minSwipeDist) {
						Vector2 distance = t.position - fingerStartPos;
						Vector2 swipeType = Vector2.zero;

						// The larger axis decides the direction; a vertical flick sets only y and
						// leaves the index unchanged.
						if (Mathf.Abs(distance.x) > Mathf.Abs(distance.y)) {
							swipeType = Vector2.right * Mathf.Sign(distance.x);
						} else {
							swipeType = Vector2.up * Mathf.Sign(distance.y);
						}

						//check swipe type
						if (swipeType.x != 0.0f) {
							// A rightward swipe shows the previous world and a leftward one the
							// next; the checks keep worldIndex between 1 and 5.
							if (swipeType.x > 0.0f) {
								if (GetComponent <SlideWorlds>().worldIndex >= 2) {
									GetComponent <SlideWorlds>().worldIndex--;
								}
							}
							if (swipeType.x < 0.0f) {
								if (GetComponent <SlideWorlds>().worldIndex <= 4) {
									GetComponent <SlideWorlds>().worldIndex++;
								}
							}
						}
					} else {
						// Slow drags snap to the closest stop, with boundaries halfway between
						// stops: x -10 lies between -4.25 and -12.75 and picks world 2.
						if (transform.position.x <= 0f && transform.position.x > -4.25f) {
							GetComponent<SlideWorlds>().worldIndex = 1;
						} else if (transform.position.x <= -4.25f && transform.position.x > -12.75f) {
							GetComponent <SlideWorlds>().worldIndex = 2;
						} else if (transform.position.x <= -12.75f && transform.position.x > -21.25f) {
							GetComponent <SlideWorlds>().worldIndex = 3;
						} else if (transform.position.x <= -21.25f && transform.position.x > -29.75f) {
							GetComponent <SlideWorlds>().worldIndex = 4;
						} else if (transform.position.x <= -29.75f && transform.position.x >= -34) {
							GetComponent <SlideWorlds>().worldIndex = 5;
						}
					}	

					// Easing resumes after every release, whether tap, flick or drag.
					GetComponent<SlideWorlds>().ChangeLerpingToTrue();
					break;
				}
			}
		}		

	}
}
