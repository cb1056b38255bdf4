// Shared by the tests: a fresh engine with the example's scenes, frames, clicks and what was drawn.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Photon.Pun;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    static GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", Path.Combine(Path.GetTempPath(), "cinema-tests-playerprefs.txt"));
    }

    protected GameTest()
    {
        Engine.Reset();
        PhotonNetwork.Disconnect();
        PlayerPrefs.DeleteAll();
        Scenes.Register();
    }

    public void Dispose()
    {
        Engine.Reset();
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Program.Execute(command);
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.RunFrame();
    }

    /// <summary>Runs frames until the condition holds, giving web requests time to answer.</summary>
    protected static void Until(Func<bool> condition)
    {
        for (int i = 0; i < 1000 && !condition(); i++)
        {
            Engine.RunFrame();
            Thread.Sleep(10);
        }
        Assert.True(condition());
    }

    protected static bool Drawn(string text)
    {
        return Engine.Drawn.Any(control => control.Text.Contains(text));
    }

    /// <summary>Loads room1 and waits for the local player to be spawned.</summary>
    protected static GameObject SpawnInRoom()
    {
        Engine.LoadScene("room1");
        Until(() => GameObject.Find("Player") != null);
        return GameObject.Find("Player");
    }

    /// <summary>The copy of a player that another player's client holds.</summary>
    protected static GameObject OtherPlayersCopy(int viewID)
    {
        GameObject copy = PhotonNetwork.PrefabPool.Instantiate("PhotonForAndroid/photonPlayer", Vector3.zero, Quaternion.identity);
        copy.GetComponent<PhotonView>().ViewID = viewID;
        copy.GetComponent<PhotonView>().IsMine = false;
        Frames(1);
        return copy;
    }

    protected static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
