/*
 * Builds an endless track from 30-unit segments along z. Start lays down the first segments, each
 * a sequence prefab paired with a copy of one randomly picked floor. When this trigger touches a
 * tagged sequence, a new random sequence is spawned one segment past the furthest one and the
 * touched one is destroyed. Touched floors are moved to that furthest point instead of being
 * recreated. sequencesStartPosition is the shared cursor marking the furthest segment.
 */
using UnityEngine;

/*OBJECT DESTROYER
 Using floor and sequences collection, this script destroy and create objects so that it creates a illusion of endless game */

public class ObjectDestroyer : MonoBehaviour {

	public GameObject player;
	public GameObject floorCollection;
	public GameObject sequencesCollection;
	public GameObject startSequence;
	public GameObject tutorialSequence;
	public GameObject[] sequences;
	public GameObject[] floor;

	Vector3 sequencesStartPosition;

	int selectFloor;

	/// <summary>
	/// These scene lookups overwrite whatever was assigned to the public fields in the Inspector.
	/// </summary>
	void Awake () {
		player = GameObject.FindGameObjectWithTag ("Player");
		sequencesCollection = GameObject.Find ("SequencesCollection");
		floorCollection = GameObject.Find ("FloorCollection");
	}

	void Start () {
		// One floor prefab is chosen per run and reused for every segment.
		selectFloor = Random.Range (0, floor.Length);

		sequencesStartPosition = new Vector3(0, 0, -30);

		// The cursor starts at z -30 and steps once, so the first segment sits at z 0 and each
		// later one 30 further.
		sequencesStartPosition += Vector3.forward * 30;

		GameObject tempObject = Instantiate (startSequence, sequencesStartPosition, startSequence.transform.rotation) as GameObject;
		tempObject.transform.parent = sequencesCollection.transform;

		tempObject = Instantiate (floor[selectFloor], sequencesStartPosition, floor[selectFloor].transform.rotation) as GameObject;
		tempObject.transform.parent = floorCollection.transform;

		// A saved Tutorial of 1 means it was already done, so two random sequences follow at z 30
		// and 60. Otherwise the tutorial sequence sits at 30 and a second start sequence at 60.
		if (PlayerPrefs.GetInt ("Tutorial") == 1) {
			for (int i = 0; i < 2; i++) {
				sequencesStartPosition += Vector3.forward * 30;
				
				int sequenceSelect = Random.Range (0, sequences.Length);
				
				tempObject = Instantiate (sequences[sequenceSelect], sequencesStartPosition, sequences[sequenceSelect].transform.rotation) as GameObject;
				tempObject.transform.parent = sequencesCollection.transform;
				
				tempObject = Instantiate (floor[selectFloor], sequencesStartPosition, floor[selectFloor].transform.rotation) as GameObject;
				tempObject.transform.parent = floorCollection.transform;
			}
		} else {
			sequencesStartPosition += Vector3.forward * 30;
		
			tempObject = Instantiate (tutorialSequence, sequencesStartPosition, tutorialSequence.transform.rotation) as GameObject;
			tempObject.transform.parent = sequencesCollection.transform;
		
			tempObject = Instantiate (floor[selectFloor], sequencesStartPosition, floor[selectFloor].transform.rotation) as GameObject;
			tempObject.transform.parent = floorCollection.transform;

			sequencesStartPosition += Vector3.forward * 30;
		
			tempObject = Instantiate (startSequence, sequencesStartPosition, startSequence.transform.rotation) as GameObject;
			tempObject.transform.parent = sequencesCollection.transform;
		
			tempObject = Instantiate (floor[selectFloor], sequencesStartPosition, floor[selectFloor].transform.rotation) as GameObject;
			tempObject.transform.parent = floorCollection.transform;
		}
	}
	
	/// <summary>
	/// Sequences are replaced one for one, so the number alive stays the same; the new one goes 30
	/// beyond the previous furthest segment.
	/// </summary>
	void OnTriggerEnter(Collider col) {
		if (col.tag == "Sequence") {
			sequencesStartPosition += Vector3.forward * 30;

			int sequenceSelect = Random.Range (0, sequences.Length);

			GameObject tempObject = Instantiate (sequences[sequenceSelect], sequencesStartPosition, sequences[sequenceSelect].transform.rotation) as GameObject;
			tempObject.transform.parent = sequencesCollection.transform;

			Destroy (col.gameObject);
		}
		// Floors are recycled by moving them to the cursor, the newest segment's z, rather than
		// destroyed and re-created.
		if (col.tag == "Floor") {
			col.gameObject.transform.position = sequencesStartPosition;
		}
	}
}
