/*
 * Adds up the stars saved for the world chosen on the worlds object and shows the total on this
 * object's TextMesh at start.
 */
using UnityEngine;

public class CurrentWorldStarsNumber : MonoBehaviour {

	public GameObject worlds;

	// Use this for initialization
	void Start () 
	{
		int starsCount = 0;
		string levelDescr = PlayerPrefs.GetString ("World" + worlds.GetComponent<SlideWorlds> ().worldIndex);

			string[] lvl = levelDescr.Split (',');
			for (int i = 0; i < lvl.Length; i++) 
			{
			// Each comma-separated entry is read as name=count, so "a=2,b=3" gives 5.
			starsCount += short.Parse(lvl[i].Split('=')[1]);
			}

		GetComponent<TextMesh>().text = starsCount.ToString ();
	}
}
