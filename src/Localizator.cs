using System;
using System.Collections.Generic;
using LocalizationPC;

/// <summary>
/// Texts of the current language. The XML file is named after the key's enum type, and each file
/// is read once per language folder.
/// </summary>
public class Localizator
{
	private static Localizator instance;
	public static Localizator I
	{
		get
		{
			if (instance == null)
				instance = new Localizator();
			return instance;
		}
	}

	private Dictionary<string, ReadFromXMLToDictionary> readers = new Dictionary<string, ReadFromXMLToDictionary>();

	public string String(Enum key)
	{
		string xmlFile = key.GetType().Name;
		string path = ReadFromXMLToDictionary.LanguargeFolder + xmlFile;

		ReadFromXMLToDictionary reader;
		if (!readers.TryGetValue(path, out reader))
		{
			reader = new ReadFromXMLToDictionary(xmlFile);
			reader.Read();
			readers.Add(path, reader);
		}
		return reader.GetByKey(key);
	}
}
