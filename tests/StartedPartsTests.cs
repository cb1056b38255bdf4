// The parts that nothing started: dance buttons, on-screen controls, the name screen, sounds.
using System.IO;
using LocalizationPC;
using UnityEngine;
using Xunit;

public class StartedPartsTests : GameTest
{
    [Fact]
    public void DanceButtonsPlayTheirMovementInTheOnlineRoom()
    {
        GameObject player = StartTests.EnterRoom("Anna");
        Animator animator = player.transform.Find("man_file").GetComponent<Animator>();
        // Each dance button sets its own number as the animation index.
        Do("click 3");
        Assert.Equal(3, animator.GetInteger("AnimationIndex"));
        // 7 is clicked only after ">", and 0 only after "<".
        Do("click >", "click 7");
        Assert.Equal(7, animator.GetInteger("AnimationIndex"));
        Do("click <", "click 0");
        Assert.Equal(0, animator.GetInteger("AnimationIndex"));
    }

    [Fact]
    public void DanceButtonsPlayTheirMovementInTheLocalRoomOnceDressed()
    {
        Engine.LoadScene("room1_local");
        // Three frames pass before the dance buttons are clicked in the local room.
        Frames(3);
        Do("click 4");
        Assert.Equal(4, GameObject.Find("Player").transform.Find("man_file").GetComponent<Animator>().GetInteger("AnimationIndex"));
    }

    [Fact]
    public void OnScreenControlsAndKeysMoveThePlayerUnlessControlIsOff()
    {
        Engine.LoadScene("room1_local");
        Frames(2);
        Transform player = GameObject.Find("Player").transform;
        Vector3 start = player.position;
        Do("press MOVE 5");
        Assert.True(player.position.z > start.z);
        Do("press RIGHT 5");
        // Turning right gives a yaw above 0.
        Assert.True(player.eulerAngles.y > 0);
        Do("press LEFT 10");
        // Pressing LEFT for twice as long turns the net rotation past zero, and eulerAngles
        // reports the negative yaw as above 180.
        Assert.True(player.eulerAngles.y > 180);
        start = player.position;
        Do("hold W 5");
        Assert.NotEqual(start, player.position);

        // CanControl is static, so the finally sets it back to true for the other tests.
        PlayerControl.CanControl = false;
        try
        {
            start = player.position;
            Do("hold W 5", "press MOVE 5");
            // With control off, neither the key nor the on-screen button moves the player.
            Assert.Equal(start, player.position);
        }
        finally
        {
            PlayerControl.CanControl = true;
        }
    }

    [Fact]
    public void SoundFromTheLanguageFolderIsLoadedAndPlays()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        using (BinaryWriter wav = new BinaryWriter(File.Create(Path.Combine(folder, "hello.wav"))))
        {
            // 4410 silent 16-bit samples, 0.1 s at 44100 Hz.
            int samples = 4410;
            // RIFF size is 36 header bytes plus the data bytes.
            wav.Write("RIFF".ToCharArray()); wav.Write(36 + samples * 2); wav.Write("WAVEfmt ".ToCharArray());
            // PCM format 1, one channel, 44100 Hz, byte rate 88200 = 44100 × 2, block align 2, 16
            // bits per sample.
            wav.Write(16); wav.Write((short)1); wav.Write((short)1); wav.Write(44100); wav.Write(88200); wav.Write((short)2); wav.Write((short)16);
            wav.Write("data".ToCharArray()); wav.Write(samples * 2); wav.Write(new byte[samples * 2]);
        }
        // The path is relative to the folder above dataPath and ends in "/", since the file name
        // is appended to it.
        LoadAndPlaySound.LanguargeFolder = Path.GetRelativePath(Application.dataPath + "/..", folder) + "/";

        LoadAndPlaySound sound = new LoadAndPlaySound();
        sound.LoadFromPath("hello.wav");
        Until(() => sound.IsPlayingNow());
    }
}
