/*
 * Builds a playable level from the Worlds XML resource. WorldsContainer deserializes the worlds,
 * and each world holds levels with a speed, a battery loss time and a comma-separated sequence
 * string. LoadLevel reads the active level's entry and sets the start speed and the battery's loss
 * time. It then lays a random start piece at the origin and one random prefab for each sequence
 * token every 30 units along z, each with a copy of one chosen floor. Created pieces are parented
 * under scene objects found by name so they can be cleared together, and the Awake singleton keeps
 * one loader alive across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One level entry. speed and batteryLossTime are XML attributes kept as text and parsed with
/// int.Parse in LoadLevel. sequences has no attribute, so it is read from a child element named
/// sequences.
/// </summary>
public class Level 
	{
		[System.Xml.Serialization.XmlAttribute("speed")]
		public string speed;
		[System.Xml.Serialization.XmlAttribute("batteryLossTime")]
		public string batteryLossTime;
		public string sequences;
	}

	/// <summary>
	/// One world with its id attribute and its levels, read from a levels element whose items are
	/// level elements; LoadLevel indexes this list by activeLevel minus one.
	/// </summary>
	public class World 
	{
	    [System.Xml.Serialization.XmlAttribute("id")]
		public string id;
		
		[System.Xml.Serialization.XmlArray("levels"), System.Xml.Serialization.XmlArrayItem("level")]
		public List<Level> levels;
	}

	/// <summary>
	/// Root of the document, worldscollection; LoadLevel indexes its worlds list by activeWorld
	/// minus one, so the first world element is world 1.
	/// </summary>
	[System.Xml.Serialization.XmlRoot("worldscollection")]
	public class WorldsContainer                                        //A main root for worlds
	{
		[System.Xml.Serialization.XmlArray("worlds"), System.Xml.Serialization.XmlArrayItem("world")]
		public List<World> worlds;                                    //worlds consist of list<world.cs world>
		
		/// <summary>
		/// Writes this container as XML to a file path. FileMode.Create replaces any existing file,
		/// and the using block closes the stream even if serialization throws.
		/// </summary>
		public void Save(string path)                                    //saving
		{
			var serializer = new System.Xml.Serialization.XmlSerializer(typeof(WorldsContainer));
			using(var stream = new System.IO.FileStream(path, System.IO.FileMode.Create))
			{
				serializer.Serialize(stream, this);
			}
		}
		
		/// <summary>
		/// Reads a TextAsset from Resources under Xml/ plus the name, given without extension,
		/// rather than from a file path as Save writes. If no such asset exists, the cast yields
		/// null and reading its text throws.
		/// </summary>
		public static WorldsContainer Load(string fileName)                      //Loading from XML
		{
			var serializer = new System.Xml.Serialization.XmlSerializer(typeof(WorldsContainer));
			TextAsset xmlTextAsset = Resources.Load ("Xml/" + fileName) as TextAsset;
			using(var reader = new System.IO.StringReader(xmlTextAsset.text))
			using(var xmlReader = System.Xml.XmlReader.Create(reader))
				return serializer.Deserialize(xmlReader) as WorldsContainer;
		}

		/// <summary>
		/// Parses an XML string already in memory with the same serializer setup as Load.
		/// </summary>
		public static WorldsContainer LoadFromText(string text)                    //method for getting from String
		{
			var serializer = new System.Xml.Serialization.XmlSerializer(typeof(WorldsContainer));
			using(var xmlReader = System.Xml.XmlReader.Create(new System.IO.StringReader(text)))
				return serializer.Deserialize(xmlReader) as WorldsContainer;
		}
	}

public class WorldLevelLoadFromXml : MonoBehaviour 
{
	//parents
	public GameObject floorCollection;                                  //empty object to filter created floors for deletion
	/// <summary>
	/// Like floorCollection, this is looked up again by name on each LoadLevel call, so any
	/// inspector value is replaced.
	/// </summary>
	public GameObject sequencesCollection;                              //empty object to filter created sequences for deletion
	//parents

	public static WorldLevelLoadFromXml worldLevelLoader;               //singleton of this class

	/// <summary>
	/// Floor prefabs; one is picked per level and copied under every piece of that level.
	/// </summary>
	public GameObject[] floor;                                          // list of floors
	/// <summary>
	/// Index into floor, chosen once per LoadLevel call.
	/// </summary>
	int selectFloor;

	public GameObject tutorialSequence;                                 // unique tutorialSequence;

	/// <summary>
	/// Candidates for the piece at z = 0; one is drawn at random.
	/// </summary>
	public GameObject[] group_start;                                    // list of sequences that is starts a level;

	/// <summary>
	/// Pools for tokens 0, 1 and 2; each token draws one random prefab from its own pool.
	/// </summary>
	public GameObject[] group_0;                                        // list of normal sequences;
	public GameObject[] group_1;                                            
	public GameObject[] group_2;

	/// <summary>
	/// Pools for tokens 1b and 2b.
	/// </summary>
	public GameObject[] battery_1;                                      // list of sequences with battery
	public GameObject[] battery_2;

	/// <summary>
	/// Pools for tokens 0s, 1s and 2s.
	/// </summary>
	public GameObject[] star_0;                                         // list of sequences with stars
	public GameObject[] star_1;
	public GameObject[] star_2;

	/// <summary>
	/// Pool for the finish token.
	/// </summary>
	public GameObject[] group_finish;                                   // lissts of sequences, that is at the end of level

	/// <summary>
	/// Indexed by activeWorld minus one, so world 1 uses materials[0]; it needs at least as many
	/// entries as there are worlds played.
	/// </summary>
	public Material[] materials;                                        // materials for world

	/// <summary>
	/// Keeps the first loader alive across scene loads and destroys any later copy, so
	/// worldLevelLoader points to the first instance.
	/// </summary>
	void Awake()
	{
		if (worldLevelLoader == null) {
			DontDestroyOnLoad (gameObject);						
            worldLevelLoader = this;
				}
			else if (worldLevelLoader != this)
			   {
						Destroy (gameObject);
				}
	}
		
	public void LoadWorld()
    {
		}
	
	/// <summary>
	/// Builds the level for GlobalVariables.activeWorld and activeLevel, both counted from 1. The
	/// world parameter only decides which floors may be chosen, and level is not read.
	/// </summary>
	public void LoadLevel(int world, int level)
	{
		// Both parents must exist in the loaded scene under these names; otherwise Find returns
		// null and reading its transform below throws.
		sequencesCollection = GameObject.Find ("SequencesCollection");                       //finding 2 empty objects for deletion previous world
		floorCollection     = GameObject.Find("FloorCollection");

		// The XML is read from Resources again on every call.
		WorldsContainer readedWorlds = WorldsContainer.Load("Worlds");                         //parsing xml 

		// For activeWorld 2 and activeLevel 3, this reads worlds[1].levels[2].
		string loadingSequencesDescriptor = readedWorlds.worlds[GlobalVariables.activeWorld - 1].levels[GlobalVariables.activeLevel - 1].sequences ; // loading the sequences
		// speed must be an integer string, because int.Parse throws on anything else.
		GlobalVariables.startSpeed = int.Parse(readedWorlds.worlds[GlobalVariables.activeWorld - 1].levels[GlobalVariables.activeLevel - 1].speed);
		// Requires a scene object named Battery that carries a BatteryScript.
		GameObject.Find ("Battery").GetComponent<BatteryScript> ().bateryLevelLossTime = int.Parse (readedWorlds.worlds[GlobalVariables.activeWorld - 1].levels[GlobalVariables.activeLevel - 1].batteryLossTime);

		// creating array of sequences
		string[] seq = loadingSequencesDescriptor.Split (',');         
		
		
		
		// Random.Range with ints excludes the upper bound, so n is always a valid index into
		// group_start.
		int n = Random.Range(0, group_start.Length);                                                      //start the building
		GameObject collection_obj;
		collection_obj = (GameObject)Instantiate (group_start[n],new Vector3(0,0,0),group_start[n].transform.rotation);
		collection_obj.transform.parent = sequencesCollection.transform;                                        //every created object is a children of SequencesCollection ... it will be destroid by pressing "next level" ... this prevents weird destroing of new sequence 
		
		// Worlds 2 and 4 never use the last floor prefab: with three floors they pick index 0 or
		// 1, while other worlds pick 0 to 2.
		if (world == 2 || world == 4)                                 //
		{selectFloor = Random.Range(0, floor.Length - 1);}        //select floor
		else
		{selectFloor = Random.Range(0, floor.Length); }           //
		
		GameObject sceneFloor;
		sceneFloor = (GameObject)Instantiate( floor[selectFloor],
		                                     new Vector3(0,0,0),
		                                     floor[selectFloor].transform.rotation);       // create the selected floor
		sceneFloor.transform.parent = floorCollection.transform;                                           //create object as children of "FloorCollection" ... this helps to prevent destroing unappropriate floors when new ones are created
		

		// The start piece occupies z = 0, so the first token goes at z = 30.
		Vector3 pos = new Vector3(0,0,30);
		foreach (string descr in seq)
		{
			// Each recognised token places one random prefab from its pool plus one more copy of
			// the chosen floor at pos.
			switch (descr)
			{
			case "0":                                                                              // use appropriate scene
				n = Random.Range(0, group_0.Length);
				collection_obj = (GameObject)Instantiate (group_0[n],pos,group_0[n].transform.rotation);
				collection_obj.transform.parent = sequencesCollection.transform;
				sceneFloor = (GameObject)Instantiate(floor[selectFloor], pos, floor[selectFloor].transform.rotation);
				sceneFloor.transform.parent = floorCollection.transform;
				break;
				
			case "1":                                                                            // use appropriate scene
				n = Random.Range(0, group_1.Length);
				collection_obj = (GameObject)Instantiate (group_1[n],pos,group_1[n].transform.rotation);
				collection_obj.transform.parent = sequencesCollection.transform;
				sceneFloor = (GameObject)Instantiate(floor[selectFloor], pos, floor[selectFloor].transform.rotation);
				sceneFloor.transform.parent = floorCollection.transform;
				break;
			case "2":                                                                                // use appropriate scene
				n = Random.Range(0, group_2.Length);
				collection_obj = (GameObject)Instantiate (group_2[n],pos,group_2[n].transform.rotation);
				collection_obj.transform.parent = sequencesCollection.transform;
				sceneFloor = (GameObject)Instantiate(floor[selectFloor], pos, floor[selectFloor].transform.rotation);
				sceneFloor.transform.parent = floorCollection.transform;
				break;
				
			case "1b":                                                                              // use appropriate scene
				n = Random.Range(0, battery_1.Length);
				collection_obj = (GameObject)Instantiate (battery_1[n],pos,battery_1[n].transform.rotation);
				collection_obj.transform.parent = sequencesCollection.transform;
				sceneFloor = (GameObject)Instantiate(floor[selectFloor], pos, floor[selectFloor].transform.rotation);
				sceneFloor.transform.parent = floorCollection.transform;
				break;
				
			case "2b":                                                                            // use appropriate scene
				n = Random.Range(0, battery_2.Length);
				collection_obj = (GameObject)Instantiate (battery_2[n],pos,battery_2[n].transform.rotation);
				collection_obj.transform.parent = sequencesCollection.transform;
				sceneFloor = (GameObject)Instantiate(floor[selectFloor], pos, floor[selectFloor].transform.rotation);
				sceneFloor.transform.parent = floorCollection.transform;
				break;
				
			case "0s":                                                                              // use appropriate scene
				n = Random.Range(0, star_0.Length);
				collection_obj = (GameObject)Instantiate (star_0[n],pos,star_0[n].transform.rotation);
				collection_obj.transform.parent = sequencesCollection.transform;
				sceneFloor = (GameObject)Instantiate(floor[selectFloor], pos, floor[selectFloor].transform.rotation);
				sceneFloor.transform.parent = floorCollection.transform;
				break;
				
			case "1s":                                                                                // use appropriate scene
				n = Random.Range(0, star_1.Length);
				collection_obj = (GameObject)Instantiate (star_1[n],pos,star_1[n].transform.rotation);
				collection_obj.transform.parent = sequencesCollection.transform;
				sceneFloor = (GameObject)Instantiate(floor[selectFloor], pos, floor[selectFloor].transform.rotation);
				sceneFloor.transform.parent = floorCollection.transform;
				break;
				
			case "2s":                                                                             // use appropriate scene
				n = Random.Range(0, star_2.Length);
				collection_obj = (GameObject)Instantiate (star_2[n],pos,star_2[n].transform.rotation);
				collection_obj.transform.parent = sequencesCollection.transform;
				sceneFloor = (GameObject)Instantiate(floor[selectFloor], pos, floor[selectFloor].transform.rotation);
				sceneFloor.transform.parent = floorCollection.transform;
				break;
				
			case "tutorial":                                                                        // use only the tutorial scene
				collection_obj = (GameObject)Instantiate (tutorialSequence,pos,tutorialSequence.transform.rotation);
				collection_obj.transform.parent = sequencesCollection.transform;
				sceneFloor = (GameObject)Instantiate(floor[selectFloor], pos, floor[selectFloor].transform.rotation);
				sceneFloor.transform.parent = floorCollection.transform;
				break;	
				
			case "finish":
				// use appropriate scene
				n = Random.Range(0, group_finish.Length);
				collection_obj = (GameObject)Instantiate (group_finish[n],pos,group_finish[n].transform.rotation);
				collection_obj.transform.parent = sequencesCollection.transform;
				sceneFloor = (GameObject)Instantiate(floor[selectFloor], pos, floor[selectFloor].transform.rotation);
				sceneFloor.transform.parent = floorCollection.transform;
				break;
				
			// Tokens that match no case place nothing but still advance pos, leaving a 30-unit
			// gap. This includes tokens with spaces such as " 1", since Split does not trim.
			default:
				break;
				
			}
			// Example: "0,1b,finish" puts pieces at z = 30, 60 and 90, each with its own floor
			// copy.
			pos += new Vector3(0,0,30);
		}
		
		// Recolours every object tagged Ground in the scene, not only the floors made here.
		GameObject[] fl = GameObject.FindGameObjectsWithTag("Ground");
		foreach (GameObject currentFloor in fl)
		{
			// Every ground in a world takes the same entry from materials.
			currentFloor.renderer.material = materials[GlobalVariables.activeWorld - 1];
		}
		
	}
}
