/*
 * Loads one XML resource from a language folder under CP_Localizator and stores the content of
 * each opening tag in a dictionary keyed by tag name. Construct with the file name, call Read once
 * LanguargeFolder is set, then look text up with GetByKey, which takes an enum value and matches
 * its name.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace LocalizationPC
{
    public class ReadFromXMLToDictionary
    {
    	const string ERROR_INFO = "Plugin 'LocalizationPC'. Script 'ReadFromXMLToDictionary'  ::: ";
		public static string LanguargeFolder = "";

		private string xmlFile = "";
		public Dictionary<string, string> dictionaryFromXML = new Dictionary<string, string>();

		public ReadFromXMLToDictionary (string _xmlFile)
		{
			xmlFile = _xmlFile;
		}

	    public string GetByKey(Enum key)
	    {
			string tag = key.ToString();
	        // A missing key logs an error and returns this placeholder text instead of throwing.
	        string content = "Key not found";

	        if(dictionaryFromXML.ContainsKey(tag))
	        {
	            content = dictionaryFromXML[tag];
	        }
			else
			{
				Debug.LogError(ERROR_INFO + "Dictionary doesn't contain the key." + tag);
			}

	        return content;
	    }

		public void Read()
	    {
	        TextAsset textAsset = Resources.Load("CP_Localizator/" + LanguargeFolder + xmlFile, typeof(TextAsset)) as TextAsset;
	        // A missing resource leaves the dictionary unchanged.
	        if (textAsset == null) { Debug.LogError("textAsset == null  /// CP_Localizator/" + LanguargeFolder + xmlFile);  return; }
	        
	        TinyXmlReader xmlReader = new TinyXmlReader(textAsset.ToString());
	        while (xmlReader.Read())
	        {	            
				// A repeated tag, or calling Read again, replaces the earlier text.
				if (xmlReader.isOpeningTag) dictionaryFromXML[xmlReader.tagName] = xmlReader.content;
	        }
	    } //Read() --------------------
    }
}
