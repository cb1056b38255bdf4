// The libraries and small parts nothing in the scenes starts: cheats, MyGUI, components, Photon utilities.
using System;
using System.Collections.Generic;
using System.Linq;
using ElnoZa.Cinema;
using ElnoZa.Core;
using ElnoZa.Core.Tepl;
using MyGUI;
using Photon.Chat.UtilityScripts;
using Photon.Pun;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests that change shared static state (singleton callbacks, DressManager indices, the man flag,
/// saved prefs) put it back in finally blocks, so a failing assert does not leave it changed for
/// the next test.
/// </summary>
public class LibraryTests : GameTest
{
    /// <summary>
    /// A throwaway component whose OnGUI runs the test's drawing code, so GUI calls happen inside
    /// the engine's GUI pass rather than from the test body.
    /// </summary>
    class OnGuiProbe : MonoBehaviour
    {
        public Action Draw;

        void OnGUI()
        {
            // OnGui sets Draw right after AddComponent, before the frame that first calls this
            // runs.
            Draw();
        }
    }

    static void OnGui(Action draw)
    {
        new GameObject("probe").AddComponent<OnGuiProbe>().Draw = draw;
        // The probe stays in the scene after this frame, so every later Frames call, including
        // those in Drag and in the touch commands, draws again with the same delegate; the drag
        // and touch tests rely on that.
        Frames(1);
    }

    /// <summary>
    /// The screen is 720 px high (see the font size tests), so y 600 lies in the upper half and y
    /// 100 in the lower.
    /// </summary>
    static readonly Vector2[] Quadrants = { new Vector2(100, 100), new Vector2(100, 600), new Vector2(1200, 600), new Vector2(1200, 100) };

    /// <summary>Taps bottom-left, upper-left, upper-right, bottom-right, ... (y from the bottom), two frames apart.</summary>
    static void Taps(int count, int first = 0)
    {
        // i % 4 picks the quadrant, so first = 3 makes a single tap bottom-right and first = 1
        // upper-left; eleven taps take 22 frames.
        for (int i = first; i < first + count; i++)
        {
            Engine.SetTouches(new Touch { position = Quadrants[i % 4], phase = TouchPhase.Began });
            Frames(2);
        }
    }

    /// <summary>
    /// Twelve taps are the Quadrants cycle three times, so the twelfth must be bottom-right (11 % 4
    /// = 3); eleven alone leave the count at 0.
    /// </summary>
    [Fact]
    public void CheatsUnlockAfterTwelveQuadrantTapsInTimeAndStartOverOnAWrongOrLateTap()
    {
        int unlocked = 0;
        // The callback is replaced by a counter so each completed sequence can be counted.
        CheatsModl.Singleton.ActionUnlocked = () => unlocked++;
        try
        {
            CheatsServ.Singleton.Init();
            Taps(11);
            Assert.Equal(0, unlocked);
            Taps(1, 3);
            Assert.Equal(1, unlocked);

            // Upper-left for the twelfth tap starts over, so bottom-right no longer completes it;
            // nor does a twelfth tap 0.6 s after the eleventh.
            Taps(11);
            // A tap at index 1 (upper-left) after eleven right ones breaks the sequence, and the
            // bottom-right tap that follows does not complete it.
            Taps(1, 1);
            Taps(1, 3);
            Taps(11);
            // The eleventh tap's own 2 frames plus these 16 make 18 frames, 0.6 s at 30 frames a
            // second, before the final tap.
            Frames(16);
            Taps(1, 3);
            Assert.Equal(1, unlocked);

            // A clean run of twelve still unlocks afterwards, so neither the wrong tap nor the
            // late one leaves anything behind that blocks a fresh attempt.
            Taps(12);
            Assert.Equal(2, unlocked);
        }
        finally
        {
            CheatsModl.Singleton.ActionUnlocked = null;
        }
    }

    /// <summary>
    /// The quit is observed through Application.quitting. Resetting the in-memory flag with
    /// TestAdsEnabledInit(false) and then calling Init again gives true, so Init reads back the
    /// value the toggle saved.
    /// </summary>
    [Fact]
    public void CheatsToggleSavesTheTestAdsFlagAndQuitsAndInitReadsItBack()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        try
        {
            CheatsServ.Singleton.Init();
            Assert.False(CheatsModl.Singleton.TestAdsEnabled);
            CheatsServ.Singleton.ToggleTestAdsEnabled();
            Assert.True(CheatsModl.Singleton.TestAdsEnabled);
            Assert.True(quit);

            CheatsModl.Singleton.TestAdsEnabledInit(false);
            CheatsServ.Singleton.Init();
            Assert.True(CheatsModl.Singleton.TestAdsEnabled);
            // Init also leaves an object named CheatsServMono holding that component in the scene.
            Assert.NotNull(Find<CheatsServMono>("CheatsServMono"));
        }
        finally
        {
            // DeleteAll drops the saved flag so a later Init starts from false; the in-memory flag
            // is reset separately on the next line.
            PlayerPrefs.DeleteAll();
            CheatsModl.Singleton.TestAdsEnabledInit(false);
        }
    }

    /// <summary>
    /// Apply is called from the probe's OnGUI and GUI.skin is read right after it. Assert.Same
    /// shows the skin and its button texture are the very objects Resources.Load returns, not
    /// copies.
    /// </summary>
    [Fact]
    public void MySkinAppliesTheSkinFromResourcesWithFontsAtFourPercentOfTheShorterSide()
    {
        MySkin mySkin = new GameObject("MySkin").AddComponent<MySkin>();
        GUISkin applied = null;
        OnGui(() =>
        {
            mySkin.Apply();
            applied = GUI.skin;
        });
        // The expected 28 from 28.8 px shows the font size is truncated, not rounded.
        Assert.Same(Resources.Load("CP_MyGUI/GUISkin_myGUI"), applied);
        Assert.Same(Resources.Load("CP_MyGUI/Textures/button_normal"), applied.button.normal.background);
        // 4% of the 720 px side is 28.8 px.
        foreach (GUIStyle style in new[] { applied.label, applied.box, applied.button, applied.textField, applied.textArea })
            Assert.Equal(28, style.fontSize);
    }

    static float DrawnY(string text)
    {
        // First throws if no drawn control has exactly this text, which fails the test.
        return Engine.Drawn.First(control => control.Text == text).Rect.y;
    }

    /// <summary>
    /// A press, a drag and a release, one frame each; the pointer moves only on y, and the drag
    /// event also carries the delta (0, dy).
    /// </summary>
    static void Drag(Vector2 from, float dy)
    {
        Engine.QueueEvent(EventType.MouseDown, from);
        Frames(1);
        Engine.QueueEvent(EventType.MouseDrag, from + new Vector2(0, dy), new Vector2(0, dy));
        Frames(1);
        Engine.QueueEvent(EventType.MouseUp, from + new Vector2(0, dy));
        Frames(1);
    }

    /// <summary>
    /// The 300 by 300 view at (100, 100) holds 1000 px of content, and the item spans x 100 to 300
    /// and y 100 to 150 while the list is unscrolled, so (150, 120) lies on it. A drag of 10 counts
    /// no click and draws the item with a y 10 less than before.
    /// </summary>
    [Fact]
    public void ScrollAdaptedButtonClicksUnlessTheListWasDraggedWhichScrollsIt()
    {
        int clicks = 0;
        OnGui(() =>
        {
            VelvavelGUI.scrollArea = new Vector2(0, 1000);
            VelvavelGUI.BeginScrolView(new Rect(100, 100, 300, 300));
            if (VelvavelGUI.ButtonScrollAdapted(new Rect(0, 0, 200, 50), "Item"))
                clicks++;
            GUI.EndScrollView();
        });
        float top = DrawnY("Item");
        Engine.QueueEvent(EventType.MouseDown, new Vector2(150, 120));
        // Both events are queued before one frame, so the press and the release reach OnGUI in the
        // same frame.
        Engine.QueueEvent(EventType.MouseUp, new Vector2(150, 120));
        Frames(1);
        Assert.Equal(1, clicks);

        Drag(new Vector2(150, 120), 10);
        Assert.Equal(1, clicks);
        Assert.Equal(top - 10, DrawnY("Item"));
    }

    [Fact]
    public void ShowStatesButtonGivesDownHoldingUpOnItOrUpOutWhenTheTouchSlidesOff()
    {
        List<VelvavelGUI.EnButtonState> states = new List<VelvavelGUI.EnButtonState>();
        // States equal to FALSE are skipped, so the list holds only frames where the button
        // reported something.
        OnGui(() =>
        {
            VelvavelGUI.EnButtonState state = VelvavelGUI.ButtonShowStates(new Rect(100, 100, 200, 100), "Hold");
            if (state != VelvavelGUI.EnButtonState.FALSE)
                states.Add(state);
        });
        // y 570 from the bottom is 150 from the top: inside the button.
        Do("touch 200 570 10 0 3");
        Assert.Equal(new[] { VelvavelGUI.EnButtonState.DOWN, VelvavelGUI.EnButtonState.HOLDING, VelvavelGUI.EnButtonState.UP_ON_DOWN_RECT }, states);

        states.Clear();
        // Only the third number changes, from 10 to 400, and the sequence then ends in
        // UP_OUT_OF_BUTTON with no HOLDING or UP_ON_DOWN_RECT.
        Do("touch 200 570 400 0 3");
        Assert.Equal(new[] { VelvavelGUI.EnButtonState.DOWN, VelvavelGUI.EnButtonState.UP_OUT_OF_BUTTON }, states);
    }

    /// <summary>
    /// Each VelvavelGUI2 keeps its own scrollArea, unlike VelvavelGUI, whose scrollArea is static.
    /// The drag at (100, 100) is inside the left view (x 0 to 300) and outside the right one (x 400
    /// to 700), so only "left" moves, by 20.
    /// </summary>
    [Fact]
    public void TwoVelvavelGUI2ListsScrollSeparately()
    {
        VelvavelGUI2 left = new VelvavelGUI2 { scrollArea = new Vector2(0, 1000) };
        VelvavelGUI2 right = new VelvavelGUI2 { scrollArea = new Vector2(0, 1000) };
        OnGui(() =>
        {
            left.BeginScrolView(new Rect(0, 0, 300, 300));
            GUI.Box(new Rect(0, 0, 100, 20), "left");
            GUI.EndScrollView();
            right.BeginScrolView(new Rect(400, 0, 300, 300));
            GUI.Box(new Rect(0, 0, 100, 20), "right");
            GUI.EndScrollView();
        });
        float leftTop = DrawnY("left"), rightTop = DrawnY("right");
        Drag(new Vector2(100, 100), 20);
        Assert.Equal(leftTop - 20, DrawnY("left"));
        Assert.Equal(rightTop, DrawnY("right"));
    }

    [Fact]
    public void ScreenPercentageTruncatesToPixelsAndAdaptFontSizeSetsTheFiveStyles()
    {
        // 4% of 720 px is 28.8, and 28 comes back, so the conversion truncates.
        Assert.Equal(28, ScreenPercentage.PersentToPX(4));
        GUISkin skin = null;
        OnGui(() =>
        {
            ScreenPercentage.AdaptFontSize();
            skin = GUI.skin;
        });
        // 6% of 720 px is 43.2 px.
        foreach (GUIStyle style in new[] { skin.label, skin.box, skin.button, skin.textField, skin.textArea })
            Assert.Equal(43, style.fontSize);
    }

    /// <summary>
    /// The music starts on the first frame with track1. One "click P&gt;" gives track2,
    /// PlaySoundNumber(3) gives track1, and three more clicks return to track1, so the three tracks
    /// form a cycle and the index wraps.
    /// </summary>
    [Fact]
    public void RoomMusicPlaysTheFirstClipThenTheNextOnPAndWrapsAndRestartsFromTheBeginning()
    {
        Engine.LoadScene("room1");
        Frames(1);
        AudioSource source = Find<AudioSource>("music");
        Assert.True(source.isPlaying);
        Assert.Equal("track1", source.clip.name);
        Do("click P>");
        Assert.Equal("track2", source.clip.name);
        Find<AutoplaySounds>("music").PlaySoundNumber(3);
        Assert.Equal("track1", source.clip.name);
        Do("click P>", "click P>", "click P>");
        Assert.Equal("track1", source.clip.name);

        // 61 frames are enough for the non-looping clip to run out, so isPlaying turns false;
        // FromBegin starts it again.
        Frames(61);
        Assert.False(source.isPlaying);
        Find<AutoplaySounds>("music").FromBegin();
        Assert.True(source.isPlaying);
    }

    [Fact]
    public void RoomScreenStepsThroughTheFramesAtItsFpsAndLoops()
    {
        Engine.LoadScene("room1");
        // The screen object is found right after LoadScene, before any frame has run.
        Renderer screen = Find<Renderer>("screen");
        List<string> shown = new List<string>();
        for (int i = 0; i < 16; i++)
        {
            Frames(1);
            shown.Add(screen.material.GetTexture("_MainTex").name);
        }
        // 10 stills a second at 30 frames a second: three frames each, then from the first again.
        Assert.Equal("0000 0000 0000 0001 0001 0001 0002 0002 0002", string.Join(" ", shown.Take(9)));
        // Dropping repeated names leaves 0000, 0001, 0002, then 0000 again, so the film has three
        // stills and starts over after the last.
        Assert.Equal("0000 0001 0002 0000 0001 0002", string.Join(" ", shown.Where((name, i) => i == 0 || name != shown[i - 1])));
    }

    [Fact]
    public void RotatorSpinsAtItsSpeedUntilRotateIsOff()
    {
        Rotator rotator = new GameObject("rotator").AddComponent<Rotator>();
        rotator.rotationSpeed = 90;
        // 90 degrees a second over 10 frames at 30 frames a second is 30 degrees; with rotate off,
        // five more frames leave it at 30.
        Frames(10);
        Assert.Equal(30f, rotator.transform.eulerAngles.y, 2);
        rotator.rotate = false;
        Frames(5);
        Assert.Equal(30f, rotator.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void OnMouseDownRaisesTheEventWithItsObject()
    {
        GameObject clicked = null, button = new GameObject("button");
        button.AddComponent<OnMouseDownClass>().EventOnMouseDown += obj => clicked = obj;
        // SendMessage calls OnMouseDown on the object's components, and the event hands over the
        // GameObject the component sits on.
        button.SendMessage("OnMouseDown");
        Assert.Same(button, clicked);
    }

    [Fact]
    public void PersistantObjectSurvivesASceneLoadThatRemovesTheOthers()
    {
        new GameObject("kept").AddComponent<PersistantGobjectMono>();
        new GameObject("other");
        // Engine.LoadScene replaces the scene at once, with no frame run, whereas
        // SceneManager.LoadScene waits for the end of the frame.
        Engine.LoadScene("Info");
        Assert.NotNull(GameObject.Find("kept"));
        Assert.Null(GameObject.Find("other"));
    }

    /// <summary>
    /// After the first EventSystem is renamed, a second spawner creates no object named
    /// EventSystem, so it checks for an existing EventSystem component rather than for the name.
    /// </summary>
    [Fact]
    public void EventSystemSpawnerAddsOneEventSystemOnlyWhereNoneExists()
    {
        new GameObject("spawner").AddComponent<EventSystemSpawner>();
        Frames(1);
        GameObject spawned = GameObject.Find("EventSystem");
        Assert.NotNull(spawned.GetComponent<EventSystem>());
        Assert.NotNull(spawned.GetComponent<StandaloneInputModule>());

        spawned.name = "first";
        new GameObject("spawner").AddComponent<EventSystemSpawner>();
        Frames(1);
        Assert.Null(GameObject.Find("EventSystem"));
    }

    [Fact]
    public void OnStartDeleteRemovesItsObject()
    {
        new GameObject("placeholder").AddComponent<OnStartDelete>();
        // One frame is enough for GameObject.Find to stop finding it.
        Frames(1);
        Assert.Null(GameObject.Find("placeholder"));
    }

    [Fact]
    public void TextButtonTransitionHighlightsOnHoverOnlyWhileItsSelectableIsInteractable()
    {
        GameObject label = new GameObject("label");
        TextButtonTransition transition = label.AddComponent<TextButtonTransition>();
        transition.Selectable = label.AddComponent<Selectable>();
        // The test never adds a Text, so this one comes with the TextButtonTransition component.
        Text text = label.GetComponent<Text>();
        // Null event data is accepted by both handlers.
        transition.OnPointerEnter(null);
        Assert.Equal(transition.HoverColor, text.color);
        transition.OnPointerExit(null);
        Assert.Equal(transition.NormalColor, text.color);

        transition.Selectable.interactable = false;
        transition.OnPointerEnter(null);
        Assert.Equal(transition.NormalColor, text.color);
    }

    [Fact]
    public void TeplPreloadSetsFramePacingAndAsksForItsPlaceholderSceneWhichIsNotInTheBuild()
    {
        List<string> errors = new List<string>();
        Application.logMessageReceived += (condition, stackTrace, type) =>
        {
            if (type == LogType.Error)
                errors.Add(condition);
        };
        // Setting 60 first makes the change to -1 visible.
        Application.targetFrameRate = 60;
        new GameObject("preload").AddComponent<TeplPreloadMono>();
        Frames(1);
        Assert.Equal(0, QualitySettings.vSyncCount);
        Assert.Equal(-1, Application.targetFrameRate);
        Assert.Empty(errors);
        // The missing scene is asked for only on the second frame; the first logs no error.
        Frames(1);
        Assert.Contains(errors, error => error.Contains("'TODO-SCENE-PATH/TODO-SCENE-NAME'") && error.Contains("build settings"));
    }

    [Fact]
    public void OtherPlayersCopyWearsTheLocalPlayersWomanItemsAndDressIndices()
    {
        CharacterSettingManager.man = false;
        // Hair 1, shirt 0, pants 1, shoes 0 show hair_2, shirt_1, pants_2 and shoes_1, so index i
        // shows item i + 1.
        DressIndices(1, 0, 1, 0);
        try
        {
            GameObject player = SpawnInRoom();
            GameObject copy = OtherPlayersCopy(player.GetComponent<PhotonView>().ViewID);

            // The remote copy wears the same items as the local player, and the man's items and
            // the woman's unchosen ones stay hidden on both.
            foreach (GameObject avatar in new[] { player, copy })
            {
                foreach (string item in new[] { "body", "hair_2", "shirt_1", "pants_2", "shoes_1" })
                    Assert.True(avatar.transform.Find("woman_file/woman_" + item).gameObject.activeSelf, item);
                foreach (string item in new[] { "woman_hair_1", "woman_pants_1", "man_body", "man_hair_2", "man_shirt_1" })
                    Assert.False(avatar.transform.Find(item.Split('_')[0] + "_file/" + item).gameObject.activeSelf, item);
            }
        }
        finally
        {
            // These values put back the man with the first item of each kind, as the dress-up test
            // expects at the start.
            CharacterSettingManager.man = true;
            DressIndices(0, 0, 0, 0);
        }
    }

    /// <summary>
    /// The indices are static fields of DressManager, so they carry over between tests unless
    /// reset.
    /// </summary>
    static void DressIndices(int hair, int shirt, int pants, int shoes)
    {
        DressManager.curentHairDressActivIndex = hair;
        DressManager.curentShirtDressActivIndex = shirt;
        DressManager.curentPantsDressActivIndex = pants;
        DressManager.curentShoesDressActivIndex = shoes;
    }

    [Fact]
    public void WallInFrontOfTheFixedPivotPullsTheCameraPivotToIt()
    {
        // The wall's BoxCollider keeps the default size of one, so its near face is at z 2 - 0.5 =
        // 1.5.
        Engine.LoadScene("room1_local");
        GameObject wall = new GameObject("wall");
        wall.transform.position = new Vector3(0, 1.6f, 2);
        wall.AddComponent<BoxCollider>();
        Frames(2);
        // The ray from the fixed pivot (z 0.3) hits the wall's face at z 1.5; then 0.5 forward.
        Transform pivot = GameObject.Find("Player").transform.Find("cameraPivot");
        Assert.True((new Vector3(0, 1.6f, 2) - pivot.position).magnitude < 0.001f);

        UnityEngine.Object.Destroy(wall);
        Frames(2);
        // Two frames after the wall is destroyed, the pivot is back in front of the wall's old
        // position, between z -2.9 and 1.99.
        Assert.InRange(pivot.position.z, -2.9f, 1.99f);
    }

    [Fact]
    public void RenderFalseHidesBodyAndHeadAndTurnsOffColliderAndGravity()
    {
        Engine.LoadScene("room1_local");
        Frames(1);
        GameObject player = GameObject.Find("Player");
        // Each effect is checked straight after the call, with no frame run in between.
        player.GetComponent<PlayerControl>().Render(false);
        Assert.False(player.transform.Find("douson/body").GetComponent<Renderer>().enabled);
        Assert.False(player.transform.Find("douson/head").GetComponent<Renderer>().enabled);
        Assert.False(player.GetComponent<Collider>().enabled);
        Assert.False(player.GetComponent<Rigidbody>().useGravity);
    }
}
