/*
 * Checks at startup whether the installed app version is older than the one published on a server,
 * and warns or prompts accordingly. Start asks the shared LoadBundleVersionFromWWW loader to fetch
 * the remote version, then OnGUI polls that loader on every call and picks one of four screens:
 * error, offline notice, up-to-date notice or update prompt. Errors pile up in one string through
 * the FatalError setter, and once it is non-empty the error screen wins on every later call. Each
 * screen offers a button that loads the next scene.
 */
using UnityEngine;

namespace BundleVersionAndroid
{
    public class CheckVersionAndForceToUpdate : MonoBehaviour
    {
        private string url = "http://versions.example/Unity/Cinema/CurrentBundleVersion/CurrentBundleVersion.php";
        private string comAppName = "com.ElnoZa.Cinema";

        /// <summary>
        /// Scene loaded by FinishAndLoadNededScene whenever the player continues past this screen.
        /// </summary>
        private string sceneToLoad = "character_settings";
        /// <summary>
        /// -1 means not parsed yet; GetSimplifiedVersionTry overwrites it only on success.
        /// </summary>
        private int curentVersionSimplified = -1;
        private int versionFromInternetSimplified = -1;

        /// <summary>
        /// Empty means no error; OnGUI switches to the error screen as soon as its length is
        /// non-zero.
        /// </summary>
        private string fatalError = "";

        bool oldVersionOnSite_errorWasSent = false;
        /// <summary>
        /// Set after the newer-than-server report goes out, so OnGUI, which runs many times, sends
        /// it at most once.
        /// </summary>
        bool velvavelYouForgot_errorWasSent = false;
        /// <summary>
        /// Guards the fatal-error report so it is sent once while OnGUI keeps redrawing the error
        /// screen.
        /// </summary>
        bool errorWasSent = false;

        // Use this for initialization
        void Start()
        {
            
            // Starts the fetch; OnGUI later reads the outcome through ErrorGot,
            // InternetConnectionIsOff and LoadedSucsessful.
            LoadBundleVersionFromWWW.Instance.LoadFromUrl(url);

            // Shown by the success branch until the comparison replaces it; the label is drawn
            // before comparing, so this text can appear for one call.
            displayString = Localizator.I.String(LE_XML_bundleVersionAndroid.LOADING_VERSION_INFO);
        }

        // Update is called once per frame
        void Update()
        {
            // Escape, which Android's back key maps to, quits the app from this screen.
            if(Input.GetKeyDown(KeyCode.Escape))
            {
                Application.Quit();
            }
        }

        void FinishAndLoadNededScene()
        {
            SceneLoader.LoadScene(sceneToLoad);
        }

        /// <summary>
        /// Turns "major.minor" into major*10000+minor: "1.23" gives 10023 and "2.5" gives 20005, so
        /// versions compare as integers while minor stays below 10000. "1.2.3", "1" or a
        /// non-numeric part records an error code and returns false, leaving the ref target
        /// untouched.
        /// </summary>
        bool GetSimplifiedVersionTry(string versionString, ref int versionSimplified)
        {
            string[] strArr = versionString.Split('.');

            if(strArr.Length != 2)
            {
                FatalError = ErrorCodes.BVA1; return false;
            }

            int first = 0;

            if (!int.TryParse(strArr[0], out first))
            {
                FatalError = ErrorCodes.BVA2; return false;
            }
                

            int second = 0;

            if (!int.TryParse(strArr[1], out second))
            {
                FatalError = ErrorCodes.BVA3; return false;
            }

            versionSimplified = first * 10000 + second;
            return true;
        }

        string FatalError
        {
            // Setter appends rather than replaces: setting A and then B leaves "A, B".
            set
            {
                if (fatalError.Length == 0)
                    fatalError = value;
                else
                    fatalError = fatalError + ", " + value;
            }
        }

        string displayString;


        void EnterGameButton()
        {
            // Centered 200x50 button 70 pixels above the bottom edge.
            if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height - 70, 200, 50), Localizator.I.String(LE_XML_bundleVersionAndroid.ENTER_GAME)))
            {
                FinishAndLoadNededScene();
            }
        }

        void OnGUI()
        {
            MyGUI.MySkin.Instance.Apply();

            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "");

            Vector2 pos = new Vector2(10, 10);

            // Installed version in the bottom-left corner, drawn on every screen.
            GUI.Label(new Rect(5, Screen.height - 25, Screen.width, 25), Application.version);

            if (fatalError.Length > 0)
            {
                if (!errorWasSent)
                {
                    errorWasSent = true;
                    SendErrorToWeb.Instance.Send(fatalError);
                }

                string str = Localizator.I.String(LE_XML_bundleVersionAndroid.ERROR_WITH_FOLLOWING_CODES)  + " " + fatalError + "\n\n" + Localizator.I.String(LE_XML_bundleVersionAndroid.SEND_MAIL_IF_YOU_ARE_INTERESTED) + "\n\n" + Localizator.I.String(LE_XML_bundleVersionAndroid.IMPARTANT_STR);
                GUI.Label(new Rect(pos.x, pos.y, Screen.width - pos.x * 2, Screen.height - pos.y * 2), str);

                // Even after an error the player can still continue into the game.
                EnterGameButton();

                return;
            }

            if(LoadBundleVersionFromWWW.Instance.ErrorGot())
            {
                // The loader error becomes a fatal error, so the error screen takes over from the
                // next call.
                FatalError = "(" + Localizator.I.String(LE_XML_bundleVersionAndroid.ERROR_WITHOUT_CODE) + LoadBundleVersionFromWWW.Instance.Error + ")";
                return;
            }

            // Without a connection the version cannot be checked, so the player is let in.
            if(LoadBundleVersionFromWWW.Instance.InternetConnectionIsOff)
            {
                string str = Localizator.I.String(LE_XML_bundleVersionAndroid.CANT_CHECK_VERSION_BECAUSE_INTERNET_IS_OFF) + "\n\n" + Localizator.I.String(LE_XML_bundleVersionAndroid.IMPARTANT_STR);
                GUI.Label(new Rect(pos.x, pos.y, Screen.width - pos.x * 2, Screen.height - pos.y * 2), str);

                EnterGameButton();

                return;
            }
            
            if(LoadBundleVersionFromWWW.Instance.LoadedSucsessful())
            {
                GUI.Label(new Rect(pos.x, pos.y, Screen.width - pos.x * 2, Screen.height - pos.y * 2), displayString);

                // This runs on every OnGUI call. A parse failure leaves the target unchanged and
                // records an error code, so nothing is compared, and from the next call on the
                // error screen takes over.
                GetSimplifiedVersionTry(Application.version, ref curentVersionSimplified);
                GetSimplifiedVersionTry(LoadBundleVersionFromWWW.Instance.BundleVersion, ref versionFromInternetSimplified);
                // Stops before comparing if either parse failed, since a failed target keeps -1 or
                // its earlier value.
                if (fatalError.Length > 0) return;
                
                // Equal or newer installed versions pass; e.g. 10023 against 10022 also sends a
                // one-time report that the server version is behind.
                if(curentVersionSimplified == versionFromInternetSimplified || (curentVersionSimplified > versionFromInternetSimplified))
                {
                    if(!velvavelYouForgot_errorWasSent)
                    {
                        if (curentVersionSimplified > versionFromInternetSimplified)
                        {
                            SendErrorToWeb.Instance.Send(" \nИван, ты забыл обновить версию игры на хостинге. Поставь версию: " + Application.version);
                            velvavelYouForgot_errorWasSent = true;
                        }
                    }
                    
                    displayString = Localizator.I.String(LE_XML_bundleVersionAndroid.YOU_HAVE_LATEST_VERSION) + "\n\n" + Localizator.I.String(LE_XML_bundleVersionAndroid.IMPARTANT_STR);

                    EnterGameButton();
                }
                else
                {
                    // Older installed version: offers the store page and a smaller Later button
                    // that still continues.
                    displayString = Localizator.I.String(LE_XML_bundleVersionAndroid.YOU_HAVE_OLD_VERSION_PLEASE_UPDATE) + "\n\n" + Localizator.I.String(LE_XML_bundleVersionAndroid.IMPARTANT_STR);

                    int bH = 10;
                    int rightOffset = 10;

                    if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height - 100 - bH, 200, 100), Localizator.I.String(LE_XML_bundleVersionAndroid.UPDATE)))
                    {                        
                        Application.OpenURL("market://details?id=" + comAppName);
                    }

                    if (GUI.Button(new Rect(Screen.width - 100 - rightOffset, Screen.height - 25 - bH, 100, 25), Localizator.I.String(LE_XML_bundleVersionAndroid.LATER)))
                    {
                        FinishAndLoadNededScene();
                    }
                }
            }
        }
    }
}
