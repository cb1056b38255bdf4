/*
 * Preload scene for the cinema part. The base class schedules the load of the character settings
 * scene. This class then points both localization helpers at a language folder chosen from the
 * system language, and sets the global audio volume to half.
 */
using ElnoZa.Core;
using UnityEngine;

namespace ElnoZa.Cinema
{
    public class PreloadCinemaMono : PreloadBaseMono
    {
        /// <summary>
        /// Russian and Ukrainian system languages both map to the Russian folder, and every other
        /// language falls back to English.
        /// </summary>
        private static string OldSchoolLanguage => IsRussianSpeaker ? "Русский" : "English";
        private static bool IsRussianSpeaker => 
            Application.systemLanguage == SystemLanguage.Russian 
            || Application.systemLanguage == SystemLanguage.Ukrainian;
        
        protected override string NextScenePath => "ElnoZa/Cinema/Scenes/character_settings";

        protected override void Start()
        {
            base.Start();
            
            // The base class waits one frame before loading, so these folder values are assigned
            // before the next scene starts.
            LocalizationPC.ReadFromXMLToDictionary.LanguargeFolder = OldSchoolLanguage;
            LocalizationPC.LoadAndPlaySound.LanguargeFolder = OldSchoolLanguage;
            
            AudioListener.volume = 0.5f;
        }
    }
}
