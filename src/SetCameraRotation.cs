using UnityEngine;

public class SetCameraRotation : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// The identity quaternion resets the main camera to no rotation at startup.
		Camera.main.transform.rotation = Quaternion.identity;
	}
}
