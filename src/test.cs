/*
 * Defines XML classes for a LanguageCollection file that lists languages by name, each with two
 * text fields. A test component loads Xml/languages.xml under the data folder at start and logs
 * the English entry's name and texts.
 */
using UnityEngine;
using System.IO;
using System.Xml;

#region Serialization Classes

[System.Xml.Serialization.XmlRoot("LanguageCollection")]
public class LanguageContainer
{
	[System.Xml.Serialization.XmlArray("Languages"), System.Xml.Serialization.XmlArrayItem("Language")]
	public Language[] Languages;
	
	public void Save(string path)
	{
		var serializer = new System.Xml.Serialization.XmlSerializer(typeof(LanguageContainer));
		using(var stream = new System.IO.FileStream(path, System.IO.FileMode.Create))
		{
			serializer.Serialize(stream, this);
		}
	}
	
	/// <summary>
	/// Opens the file at path. FileMode.Open throws if the file does not exist, and the stream
	/// closes when the using block ends.
	/// </summary>
	public static LanguageContainer Load(string path)
	{
		var serializer = new System.Xml.Serialization.XmlSerializer(typeof(LanguageContainer));
		using(var stream = new System.IO.FileStream(path, System.IO.FileMode.Open))
		using(var xmlReader = XmlReader.Create(stream))
			return serializer.Deserialize(xmlReader) as LanguageContainer;
	}
	
	public static LanguageContainer LoadFromText(string text) 
	{
		var serializer = new System.Xml.Serialization.XmlSerializer(typeof(LanguageContainer));
		using(var xmlReader = XmlReader.Create(new System.IO.StringReader(text)))
			return serializer.Deserialize(xmlReader) as LanguageContainer;
	}
}

public class Language
{
	/// <summary>
	/// Name comes from the name attribute; the test matches it against "eng".
	/// </summary>
	[System.Xml.Serialization.XmlAttribute("name")]
	public string Name;	
	public string LetsBeFriends;
	public string CmnLetsPlay;
}
#endregion

public class test : MonoBehaviour 
{
	void Start()
	{
		// test!
		var lang = LanguageContainer.Load (Path.Combine (Application.dataPath, "Xml/languages.xml"));
		// Stays -1 if no entry is named eng, and indexing with -1 below then throws
		// IndexOutOfRangeException.
		int eng = -1;
		for (int i = 0; i < lang.Languages.Length; ++i)
			if (lang.Languages[i].Name == "eng")
			{
				eng = i;
				break;
			}

		Debug.Log (lang.Languages[eng].Name);
		Debug.Log (lang.Languages[eng].LetsBeFriends);
		Debug.Log (lang.Languages[eng].CmnLetsPlay);
	}
}
