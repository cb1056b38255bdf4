/*
 * Scene component that, on its first Update, sets the game folder name, feeds the localization GUI
 * names to a GUIClass and shows its buttons. A click maps the button index to a language folder
 * name, points both the sound loader and the XML reader at that folder, then loads levelToLoad.
 */
using UnityEngine;
using BundleVersionAndroid;


namespace LocalizationPC
{
	public class LanguargeSelection : MonoBehaviour
	{
		private enum EnCurentState
		{
			INIT,
			INIT_DONE,
			UPDATE
		}
		public static LanguargeSelection Instance = null;

		public string levelToLoad = "test";
		public string gameFolderName = "Game name";
		private GUIClass guiClass = new GUIClass();
		private EnCurentState enCurentState = EnCurentState.INIT;
		
		void Start()
		{
			Instance = this;
		}
		
		void Update () 
		{
			switch(enCurentState)
			{
				case EnCurentState.INIT:
					
					AdditionalDataFolder.GAME_NAME = gameFolderName;

					guiClass.EventLanguargeSelected += LanguargeSelected;
					guiClass.ArrayOfLAnguarges = LocalizationCount.LocalizationsGUINames.ToArray();
					guiClass.IsDraw = true;
					
					enCurentState = EnCurentState.INIT_DONE;
					
				break;
				
				case EnCurentState.INIT_DONE:
					enCurentState = EnCurentState.UPDATE;
				break;

				case EnCurentState.UPDATE:
				break;
			}
		}
		
		private void LanguargeSelected(int _buttonNumberSelected)
		{
			// Index i of LocalizationsGUINames must match index i of LocalizationsNames.
			string lang = LocalizationCount.LocalizationsNames[_buttonNumberSelected];
			LoadAndPlaySound.LanguargeFolder = ReadFromXMLToDictionary.LanguargeFolder = AdditionalDataFolder.LocalizationFolderPath + lang + "/";
			
			Application.LoadLevel(levelToLoad);
		}
	} //end class
}
