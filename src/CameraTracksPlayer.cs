using UnityEngine;

/// <summary>
/// Keeps the camera at its starting offset from the Player.
/// </summary>
public class CameraTracksPlayer : MonoBehaviour
{
	GameObject player;
	Vector3 offset;

	void Start () {
		player = GameObject.FindGameObjectWithTag ("Player");
		offset = transform.position - player.transform.position;
	}

	void Update () {
		transform.position = player.transform.position + offset;
	}
}
