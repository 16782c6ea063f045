using UnityEngine;

/// <summary>
/// Disabled until FinishLevel enables it; then turns the camera smoothly toward endRotation.
/// </summary>
public class CameraEndLevelRotation : MonoBehaviour
{
	public Vector3 endRotation;				// Euler angles
	public float smooth = 2f;

	void Update () {
		transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (endRotation), smooth * Time.deltaTime);
	}
}
