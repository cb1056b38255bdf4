/*
 * Static holder for the player's name. Setting Name writes it to PlayerPrefs under playerName and
 * caches it. The getter returns only the cache, which starts as NO NAME until set, while
 * LoadPlayerName reads the stored value and returns an empty string when none is saved.
 */
using UnityEngine;


namespace PhotonForAndroid
{
    public class GlobalLevelVars : MonoBehaviour
    {
        static string nameOfPlayer = "NO NAME";
        static public string Name
        {
            set
            {
                PlayerPrefs.SetString("playerName", value);
                nameOfPlayer = value;
            }

            get { return nameOfPlayer; }
        }

        void Start()
        {

        }

        public static string LoadPlayerName()
        {
            return PlayerPrefs.GetString("playerName", "");
        }


        public static string stringToSendBN = "";

        void Update()
        {

        }
    }
}
