/*
 * Service side of the cheats. Init must run before ToggleTestAdsEnabled, because it sets _model.
 * Init creates a persistent object that drives the unlock detector every frame and loads the saved
 * test-ads flag into the shared model. Toggling flips the model flag, stores it in PlayerPrefs as
 * 1 or 0, and then quits the application.
 */
using UnityEngine;

namespace ElnoZa.Core
{
    public class CheatsServ
    {
        private class CheatsSavingKeys
        {
            public readonly string TestAdsEnabled = "CheatsTestAdsEnabled"; 
        }
        
        private static CheatsServ _singleton;
        private CheatsModl _model;
        private CheatsSavingKeys _savingKeys = new CheatsSavingKeys();
        private CheatsServMono _cheatsServMono;

        public static CheatsServ Singleton
        {
            get
            {
                return _singleton ?? (_singleton = new CheatsServ());
            }
        }
        
        public void Init()
        {
            this._cheatsServMono = new GameObject("CheatsServMono").AddComponent<CheatsServMono>();
            Object.DontDestroyOnLoad(this._cheatsServMono.gameObject);
            
            this._model = CheatsModl.Singleton;
            this._model.TestAdsEnabledInit(this.GetSavingsBool(this._savingKeys.TestAdsEnabled));
        }

        private bool GetSavingsBool(string key)
        {
            // A missing key reads as 0, so the flag defaults to off.
            return PlayerPrefs.GetInt(key) != 0;
        }

        private void SaveBool(string key, bool vale)
        {
            int intVall = vale ? 1 : 0;
            PlayerPrefs.SetInt(key, intVall);
        }

        public void ToggleTestAdsEnabled()
        {
            this._model.TestAdsEnabledToggle();
            this.SaveBool(this._savingKeys.TestAdsEnabled, this._model.TestAdsEnabled);
            
            // The app quits right after saving, so the new value is applied when Init reads it on
            // the next launch.
            Application.Quit();
        }
    }
}
