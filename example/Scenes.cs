// The Unity editor's part: the game's scenes, built in code.
using ElnoZa.Core;
using MyGUI;
using Photon.Pun;
using PhotonForAndroid;
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        // These are the names LoadScene takes; CharacterSettingManager's "room1" and the language
        // screen's "Info" must match them exactly.
        Engine.RegisterScene("preload", Preload);
        Engine.RegisterScene("character_settings", CharacterSettings);
        Engine.RegisterScene("room1", Room1);
        Engine.RegisterScene("room1_local", Room1Local);
        Engine.RegisterScene("language", Language);
        Engine.RegisterScene("Info", InfoScreen);
        Engine.RegisterScene("bundleVersionChecker", BundleVersionChecker);
        Engine.RegisterScene("library", Library);
    }

    public static void Preload()
    {
        Add<ElnoZa.Cinema.PreloadCinemaMono>();
    }

    public static void CharacterSettings()
    {
        // The camera stands 3 units out on +Z and turns 180 degrees about Y to look back at the
        // model at the origin.
        MainCamera(new Vector3(0, 1, 3), Quaternion.Euler(0, 180, 0));
        Add<MyGUI.MySkin>();
        GameObject model = Model("Player");
        // CharacterSettingManager finds its model by this tag in Start and adds the DressManager
        // to it.
        model.tag = "Player";
        CharacterSettingManager manager = Add<CharacterSettingManager>();
        // The bones are children of the model from toe at 0.05 to head at 1.7; the manager passes
        // them to GUISlideDress in Start, so they must be set here.
        manager.HeadBone = Child(model, "head", new Vector3(0, 1.7f, 0));
        manager.SpineBone = Child(model, "spine", new Vector3(0, 1.3f, 0));
        manager.ThighBone = Child(model, "thigh", new Vector3(0, 0.8f, 0));
        manager.ToeBone = Child(model, "toe", new Vector3(0, 0.05f, 0));
    }

    public static void Room1()
    {
        MainCamera(new Vector3(0, 2, -3), Quaternion.identity);
        Add<MyGUI.MySkin>();
        Add<GUIEnterName>();
        Add<InitServer>();
        Add<LevelManagerRoom1Online>();

        GameObject screen = new GameObject("screen");
        screen.transform.position = new Vector3(0, 2, 8);
        screen.AddComponent<MeshRenderer>();
        PlayVideoMobile video = screen.AddComponent<PlayVideoMobile>();
        // The screen cycles 3 stills at 10 a second and loops.
        video.number_of_stills = 3;
        video.fps = 10;
        video.Loop = true;

        GameObject music = new GameObject("music");
        AutoplaySounds sounds = music.AddComponent<AutoplaySounds>();
        sounds.audioclips = new AudioClip[3];
        for (int i = 0; i < 3; i++)
        {
            // Each clip is 88200 samples of one channel at 44100 Hz, two seconds long, named
            // track1 to track3.
            sounds.audioclips[i] = AudioClip.Create("track" + (i + 1), 44100 * 2, 1, 44100, false);
        }
        music.AddComponent<LoopSound>().autoplaySound = sounds;

        // The pool must be set before anything calls PhotonNetwork.Instantiate, which builds every
        // networked player through it.
        PhotonNetwork.PrefabPool = new PlayerPool();
    }

    public static void Room1Local()
    {
        MainCamera(new Vector3(0, 2, -3), Quaternion.identity);
        Add<MyGUI.MySkin>();
        Add<LevelManagerRoom1>();

        GameObject player = Model("Player");
        player.tag = "Player";
        // This player is built in place, not through the pool: a douson child holds body and head
        // renderers beside the two models from Model.
        GameObject douson = Child(player, "douson", Vector3.zero);
        Child(douson, "body", new Vector3(0, 1, 0)).AddComponent<MeshRenderer>();
        Child(douson, "head", new Vector3(0, 1.7f, 0)).AddComponent<MeshRenderer>();
        player.AddComponent<BoxCollider>();
        player.AddComponent<Rigidbody>();
        // ViewID 1 lets RPCs reach this player's copies; it lies below the IDs
        // PhotonNetwork.Instantiate hands out, which start at 1001.
        player.AddComponent<PhotonView>().ViewID = 1;
        // Reads its PhotonView from this object; with IsMine left true it becomes Instance in
        // Start.
        player.AddComponent<PlayerAnimationControllerRPC>();
        PlayerControl control = player.AddComponent<PlayerControl>();
        // The near pivot sits at head height just in front of the player, the far one at the
        // camera's starting spot (0,2,-3).
        control.cameraPivitPointObjSt = Child(player, "cameraPivotSt", new Vector3(0, 1.6f, 0.3f));
        control.cameraPivitPointObj = Child(player, "cameraPivot", new Vector3(0, 2, -3));
    }

    public static void Language()
    {
        // After a language is chosen, this loads "Info", the InfoScreen scene.
        Add<LocalizationPC.LanguargeSelection>().levelToLoad = "Info";
    }

    public static void InfoScreen()
    {
        Add<Info>();
    }

    public static void BundleVersionChecker()
    {
        Add<MyGUI.MySkin>();
        Add<BundleVersionAndroid.CheckVersionAndForceToUpdate>();
    }

    /// <summary>The parts no game scene starts: the studio core's cheats, MyGUI's scroll list and a localized sound.</summary>
    public static void Library()
    {
        // The log reads TestAdsEnabled at the moment the action fires; both handlers are attached
        // before Init runs.
        CheatsModl.Singleton.ActionTestAdsEnabled += () => Debug.Log("Test ads enabled: " + CheatsModl.Singleton.TestAdsEnabled);
        CheatsModl.Singleton.ActionUnlocked += CheatsServ.Singleton.ToggleTestAdsEnabled;
        CheatsServ.Singleton.Init();
        Add<ScrollList>();
        // The English folder is chosen before the sound is loaded by file name.
        LocalizationPC.LoadAndPlaySound.LanguargeFolder = LocalizationPC.AdditionalDataFolder.LocalizationFolderPath + "English/";
        new LocalizationPC.LoadAndPlaySound().LoadFromPath(LE_Audio_Dilogs_CHAPTER_1_1.SPEAK_1 + ".wav");
    }

    /// <summary>The character: "man_file" and "woman_file", each with an Animator and its "dress" parts.</summary>
    public static GameObject Model(string name)
    {
        GameObject root = new GameObject(name);
        foreach (string prefix in new[] { "man", "woman" })
        {
            // Each file gets a body and two variants each of hair, shirt, pants and shoes, nine
            // "dress" children in all; PlayerPool finds the files by these names.
            GameObject file = Child(root, prefix + "_file", Vector3.zero);
            file.AddComponent<Animator>();
            Child(file, prefix + "_body", Vector3.zero).tag = "dress";
            foreach (string kind in new[] { "hair", "shirt", "pants", "shoes" })
            {
                for (int i = 1; i <= 2; i++)
                {
                    Child(file, prefix + "_" + kind + "_" + i, Vector3.zero).tag = "dress";
                }
            }
        }
        return root;
    }

    static T Add<T>() where T : Component
    {
        // Each component gets its own object named after its type, e.g. "MySkin".
        return new GameObject(typeof(T).Name).AddComponent<T>();
    }

    static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject child = new GameObject(name);
        // The parent is set first, so the position that follows is relative to it.
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    static void MainCamera(Vector3 position, Quaternion rotation)
    {
        GameObject camera = new GameObject("Main Camera");
        // The MainCamera tag is what Camera.main looks for.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.position = position;
        camera.transform.rotation = rotation;
    }

    /// <summary>Twenty MyGUI buttons in a list scrolled by dragging; logs the one clicked.</summary>
    class ScrollList : MonoBehaviour
    {
        const int Count = 20;
        const float ItemHeight = 40;

        void OnGUI()
        {
            // The content is 20 × 40 = 800 high in a 400-high view, so half the list shows at
            // once; the height is set before each BeginScrolView.
            VelvavelGUI.scrollArea.y = Count * ItemHeight;
            VelvavelGUI.BeginScrolView(new Rect(20, 20, 300, 400));
            for (int i = 0; i < Count; i++)
            {
                string text = "Item " + (i + 1);
                // Each button sits at y = i × 40 in the scrolled content, e.g. "Item 3" at 80.
                if (VelvavelGUI.ButtonScrollAdapted(new Rect(0, i * ItemHeight, 273, ItemHeight), text))
                {
                    Debug.Log(text);
                }
            }
            GUI.EndScrollView();
        }
    }

    /// <summary>Builds the "PhotonForAndroid/photonPlayer" prefab.</summary>
    class PlayerPool : IPunPrefabPool
    {
        public GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation)
        {
            // Built on Model, so the player carries both animated files and their dress parts.
            GameObject player = Model("photonPlayer");
            player.transform.position = position;
            player.transform.rotation = rotation;
            // The ViewID stays 0 here; PhotonNetwork.Instantiate assigns the next ID after this
            // returns.
            player.AddComponent<PhotonView>();
            PlayerControllOnline control = player.AddComponent<PlayerControllOnline>();
            control.name_text = Child(player, "name_text", new Vector3(0, 2.1f, 0));
            // The name label floats 2.1 units above the player's root.
            control.name_text.AddComponent<TextMesh>().font = new Font();
            control.fontMaterial = new Material(Shader.Find("GUI/Text Shader"));
            control.cameraPivitPointObjSt = Child(player, "cameraPivotSt", new Vector3(0, 1.6f, 0.3f));
            control.cameraPivitPointObj = Child(player, "cameraPivot", new Vector3(0, 2, -3));
            player.AddComponent<PlayerAnimationControllerRPC>();
            player.AddComponent<DressManager>();
            // Both files get AnimatorMy, so an animation RPC plays on both models; Find needs the
            // exact names Model gives.
            player.transform.Find("man_file").gameObject.AddComponent<AnimatorMy>();
            player.transform.Find("woman_file").gameObject.AddComponent<AnimatorMy>();
            return player;
        }

        public void Destroy(GameObject gameObject)
        {
            // Object here is UnityEngine.Object, so the player is destroyed rather than kept for
            // reuse.
            Object.Destroy(gameObject);
        }
    }
}
