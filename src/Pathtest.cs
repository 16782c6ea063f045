using UnityEngine;

public class Pathtest : MonoBehaviour {

	// Update is called once per frame
	void Update () 
	{
		// Shows the active level and world in this object's text mesh each frame.
		GetComponent<TextMesh>().text = 
			GlobalVariables.activeLevel + "     " + GlobalVariables.activeWorld;
	}
}
