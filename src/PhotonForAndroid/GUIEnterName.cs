/*
 * Immediate-mode name entry screen. OnGUIMy must be called during OnGUI, because GUI functions
 * only work there. It draws a full-screen box with a centered text field and a Start button, and
 * returns true only on the frame Start is clicked. The first call creates a 1x1 black texture,
 * restores a saved name and applies the custom skin. Clicking Start stores the name through
 * GlobalLevelVars, which also persists it. Start registers the latest instance as the static
 * Instance.
 */
using UnityEngine;

namespace PhotonForAndroid
{
    public class GUIEnterName : MonoBehaviour
    {
        public string playerName = "Enter name";
        
        static GUIEnterName instance;
        public static GUIEnterName Instance { get { return instance; } }


        Texture2D textureBlack;
        void Start()
        {
            instance = this;
        }
        public bool wasEntaredName = false;


        bool wasInited;
        void InitAutoflag()
        {
            // The guard makes the setup run once per instance even though OnGUIMy is called every
            // GUI pass.
            if (wasInited == false)
            {
                wasInited = true;

                textureBlack = new Texture2D(1, 1, TextureFormat.ARGB32, false);
                textureBlack.SetPixel(0, 0, Color.black);
                textureBlack.Apply();

                string loadedName = GlobalLevelVars.LoadPlayerName();
                // An empty saved name, which is the PlayerPrefs default, keeps the initial prompt
                // text.
                if (loadedName != "")
                {
                    playerName = loadedName;
                }


                MyGUI.MySkin.Instance.Apply();
            }
        }

        
        public bool OnGUIMy()
        {
            
   
            InitAutoflag();

            bool shouldBeCalled = false;


            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "");



            int padding = ElnoZa.Cinema.ScreenPercentage.PersentToPX(4);
            int textFieldWidth = ElnoZa.Cinema.ScreenPercentage.PersentToPX(50);
            int textFieldHeight = ElnoZa.Cinema.ScreenPercentage.PersentToPX(7);
            // Example: on 1920x1080, 1% is 10.8 px, so the field is 540 by 75 px. Integer division
            // centers it at x 960-270=690 and y 540-37=503.
            Rect rect = new Rect(Screen.width / 2 - textFieldWidth / 2, Screen.height / 2 - textFieldHeight / 2, textFieldWidth, textFieldHeight);
            playerName = GUI.TextField(rect, playerName);



            

            Rect rectStartButton = rect;
            // The button sits one padding (4% of the shorter side) below the field, with the
            // field's width and a height of 13%.
            rectStartButton.y += textFieldHeight + padding;
            rectStartButton.height = ElnoZa.Cinema.ScreenPercentage.PersentToPX(13);
            
            if (GUI.Button(rectStartButton, "Start"))
            {
                Debug.Log("wasEntaredName");
                wasEntaredName = true;

                GlobalLevelVars.Name = playerName;

                shouldBeCalled = true;
            }


            return shouldBeCalled;
        }
    }

}
