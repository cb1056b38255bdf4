// The example's start: boot, the dress-up screen into the room, walking and leaving the room.
using System.Globalization;
using LocalizationPC;
using Photon.Pun;
using PhotonForAndroid;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void BootSetsPacingVolumeAndLanguageThenLoadsTheDressUpScreen()
    {
        CultureInfo culture = CultureInfo.CurrentUICulture;
        try
        {
            foreach (var language in new[] { ("en-US", "English"), ("ru-RU", "Русский") })
            {
                // The UI culture decides the language folder that boot chooses; the finally
                // restores the original culture.
                CultureInfo.CurrentUICulture = new CultureInfo(language.Item1);
                // Values other than the expected ones are set first, so that the asserts show the
                // preload scene set them.
                QualitySettings.vSyncCount = 1;
                Application.targetFrameRate = 60;
                AudioListener.volume = 1;
                Engine.LoadScene("preload");
                Frames(1);
                Assert.Equal(0, QualitySettings.vSyncCount);
                Assert.Equal(-1, Application.targetFrameRate);
                Assert.Equal(0.5f, AudioListener.volume);
                // Both language statics must agree with the culture: "English" for en-US and
                // "Русский" for ru-RU.
                Assert.Equal(language.Item2, ReadFromXMLToDictionary.LanguargeFolder);
                Assert.Equal(language.Item2, LoadAndPlaySound.LanguargeFolder);
                // Two more frames pass before preload moves on to the dress-up screen.
                Frames(2);
                Assert.Equal("character_settings", Application.loadedLevelName);
            }
        }
        finally
        {
            CultureInfo.CurrentUICulture = culture;
        }
    }

    /// <summary>From the dress-up screen with the second hair into the room, up to the name screen.</summary>
    static GameObject ReachRoom()
    {
        Engine.LoadScene("character_settings");
        Frames(2);
        // These clicks pick the hair and confirm; the room then spawns the player.
        Do("click > 4", "click ok");
        Until(() => GameObject.Find("Player") != null);
        // One extra frame after the player appears, so its setup is done before it is returned.
        Frames(1);
        return GameObject.Find("Player");
    }

    /// <summary>Into the room and through the name screen.</summary>
    public static GameObject EnterRoom(string name)
    {
        GameObject player = ReachRoom();
        Do("type " + name, "click Start");
        Frames(2);
        return player;
    }

    [Fact]
    public void PlayerEntersTheRoomWearingTheChosenHairAndNamed()
    {
        PlayerPrefs.SetString("playerName", "Saved name");
        GameObject player = ReachRoom();
        // The name saved in PlayerPrefs is prefilled on the name screen.
        Assert.True(Drawn("Saved name"));
        Assert.True(player.transform.Find("man_file/man_hair_2").gameObject.activeSelf);
        Assert.False(player.transform.Find("man_file/man_hair_1").gameObject.activeSelf);

        Do("type Anna", "click Start");
        Frames(2);
        Assert.Equal("Anna", PlayerPrefs.GetString("playerName"));
        // The typed name is both saved and shown above the avatar.
        Assert.Equal("Anna", player.GetComponent<PlayerControllOnline>().name_text.GetComponent<TextMesh>().text);
    }

    [Fact]
    public void LeftTouchWalksAndRightSlideTurnsTheAvatarAndTiltsTheCamera()
    {
        GameObject player = EnterRoom("Anna");
        Animator animator = player.transform.Find("man_file").GetComponent<Animator>();
        Vector3 start = player.transform.position;

        Engine.SetTouches(new Touch { fingerId = 0, position = new Vector2(100, 100), phase = TouchPhase.Began });
        Frames(1);
        // A touch that begins on the left sets animation 300, and ending it sets 301 with the
        // player moved forward along z.
        Assert.Equal(300, animator.GetInteger("AnimationIndex"));
        Engine.SetTouches(new Touch { fingerId = 0, position = new Vector2(100, 100), phase = TouchPhase.Ended });
        Frames(1);
        Assert.Equal(301, animator.GetInteger("AnimationIndex"));
        Assert.True(player.transform.position.z > start.z);

        // 36 px and 14.4 px are 5% and 2% of the 720 px side.
        Do("touch 1000 300 36 14.4 2");
        // The yaw turns by 5 × sensitivity, and the pitch by 2 × sensitivity upward, which
        // eulerAngles reports wrapped as 360 minus that value; both are checked to 3 decimal
        // places.
        Assert.Equal(5 * PlayerControllOnline.Sensitivity_CameraSlideRotation, player.transform.eulerAngles.y, 3);
        Assert.Equal(360 - 2 * PlayerControllOnline.Sensitivity_CameraSlideRotation, Camera.main.transform.eulerAngles.x, 3);
    }

    [Fact]
    public void EscapeInTheRoomDisconnectsAndGoesBackToTheDressUpScreen()
    {
        EnterRoom("Anna");
        Assert.True(PhotonNetwork.InRoom);
        Do("key Escape");
        // Escape leaves the room and also disconnects.
        Assert.False(PhotonNetwork.IsConnected);
        Assert.Equal("character_settings", Application.loadedLevelName);
    }
}
