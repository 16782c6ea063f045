/*
 * Shows GlobalVariables.driveDistance as six digits, one per child TextMesh, and refreshes them
 * every frame from Update. Start first places the counter at the top-left corner of the
 * AdditionalCamera view, just past its edge.
 */
using UnityEngine;

public class DistanceCounter : MonoBehaviour
{
	private int d1;
	private int d2;
	private int d3;
	private int d4;
	private int d5;
	private int d6;


	void Start () {
		Camera auxCam = GameObject.Find("AdditionalCamera").GetComponent<Camera>();

		transform.position = new Vector3(auxCam.ViewportToWorldPoint(new Vector3(-0.001f, 1.0f, 0)).x,
		                                 auxCam.ViewportToWorldPoint(new Vector3(0f, 1.001f, 0)).y, 
				  		   				 transform.position.z);
	}

	void CounterTextParse(){
		
		// For example, a distance of 1234 gives d1=4, d2=3, d3=2, d4=1 and d5=d6=0. d6 is not
		// reduced modulo 10, so it holds every digit from 100000 up. Child i must be the TextMesh
		// for digit i+1.
		d1 = GlobalVariables.driveDistance % 10;
		d2 = (GlobalVariables.driveDistance / 10) % 10;
		d3 = (GlobalVariables.driveDistance / 100) % 10;
		d4 = (GlobalVariables.driveDistance / 1000) % 10;
		d5 = (GlobalVariables.driveDistance / 10000) % 10;
		d6 = GlobalVariables.driveDistance / 100000;
		
		// A child turns white only once its digit is nonzero, and nothing here sets the color
		// back.
		if (d1 != 0)transform.GetChild (0).transform.GetComponent<TextMesh>().color = Color.white;
		if (d2 != 0)transform.GetChild (1).transform.GetComponent<TextMesh>().color = Color.white;
		if (d3 != 0)transform.GetChild (2).transform.GetComponent<TextMesh>().color = Color.white;
		if (d4 != 0)transform.GetChild (3).transform.GetComponent<TextMesh>().color = Color.white;
		if (d5 != 0)transform.GetChild (4).transform.GetComponent<TextMesh>().color = Color.white;
		if (d6 != 0)transform.GetChild (5).transform.GetComponent<TextMesh>().color = Color.white;
		
		transform.GetChild (0).transform.GetComponent<TextMesh> ().text = d1.ToString();
		transform.GetChild (1).transform.GetComponent<TextMesh> ().text = d2.ToString();
		transform.GetChild (2).transform.GetComponent<TextMesh> ().text = d3.ToString();
		transform.GetChild (3).transform.GetComponent<TextMesh> ().text = d4.ToString();
		transform.GetChild (4).transform.GetComponent<TextMesh> ().text = d5.ToString();
		transform.GetChild (5).transform.GetComponent<TextMesh> ().text = d6.ToString();
	}

	void Update () {
		CounterTextParse ();
	}
}
