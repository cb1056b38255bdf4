// The game's classes that the first commit lacked, as the game joins them.
using ExitGames.Client.Photon;
using LocalizationPC;
using Photon.Pun;
using PhotonForAndroid;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test checks a game class through its effects after frames or direct calls; what it proves
/// is only what the asserts observe.
/// </summary>
public class GameClassesTests : GameTest
{
    /// <summary>
    /// Localizator.I follows LanguargeFolder from one call to the next with no reload call in
    /// between, and a key from LE_XML_common comes back as the text "Key not found", not as null or
    /// an exception.
    /// </summary>
    [Fact]
    public void LocalizatorReadsTheKeyOfTheCurrentLanguage()
    {
        ReadFromXMLToDictionary.LanguargeFolder = "Additional data/Localization/English/";
        Assert.Equal("Thank you for playing!", Localizator.I.String(LE_XML_info.THANK_YOU));
        ReadFromXMLToDictionary.LanguargeFolder = "Additional data/Localization/Русский/";
        Assert.Equal("Спасибо, что играете!", Localizator.I.String(LE_XML_info.THANK_YOU));
        Assert.Equal("Key not found", Localizator.I.String(LE_XML_common.PLAY));

        // The reader first reads while the folder is Russian, then reads again after the switch to
        // English, and GetByKey gives the English text, so a second Read replaces what the first
        // one loaded.
        ReadFromXMLToDictionary reader = new ReadFromXMLToDictionary("LE_XML_info");
        reader.Read();
        ReadFromXMLToDictionary.LanguargeFolder = "Additional data/Localization/English/";
        reader.Read();
        Assert.Equal("Thank you for playing!", reader.GetByKey(LE_XML_info.THANK_YOU));
    }

    /// <summary>
    /// The man starts in item 1 of each kind with the woman's body hidden. The first click on "&gt;
    /// 4" shows hair_2 and hides hair_1, and the second brings hair_1 back, so the hair steps
    /// through two items here; "&gt; 1" steps the shoes, and "ok" loads room1.
    /// </summary>
    [Fact]
    public void DressUpShowsTheFirstItemsSlidesThemAndLoadsTheRoomOnOk()
    {
        Engine.LoadScene("character_settings");
        Frames(2);
        Transform man = GameObject.Find("Player").transform.Find("man_file");
        foreach (string item in new[] { "body", "hair_1", "shirt_1", "pants_1", "shoes_1" })
            Assert.True(man.Find("man_" + item).gameObject.activeSelf, item);
        Assert.False(man.Find("man_hair_2").gameObject.activeSelf);
        Assert.False(GameObject.Find("Player").transform.Find("woman_file/woman_body").gameObject.activeSelf);

        Do("click > 4");
        Assert.True(man.Find("man_hair_2").gameObject.activeSelf);
        Assert.False(man.Find("man_hair_1").gameObject.activeSelf);
        Do("click > 4");
        Assert.True(man.Find("man_hair_1").gameObject.activeSelf);
        Do("click > 1");
        Assert.True(man.Find("man_shoes_2").gameObject.activeSelf);

        Do("click ok");
        Assert.Equal("room1", Application.loadedLevelName);
    }

    [Fact]
    public void AnimationPlaysOnEveryCopyOfThePlayer()
    {
        // The copy shares the local player's ViewID but IsMine is false, so it plays the part of
        // this player as another client sees it; one call on the local controller sets
        // AnimationIndex 7 on the Animators of both.
        GameObject player = SpawnInRoom();
        GameObject copy = OtherPlayersCopy(player.GetComponent<PhotonView>().ViewID);

        PlayerAnimationControllerRPC.Instance.PlayAnimationByIndex(7);

        Assert.Equal(7, player.transform.Find("man_file").GetComponent<Animator>().GetInteger("AnimationIndex"));
        Assert.Equal(7, copy.transform.Find("man_file").GetComponent<Animator>().GetInteger("AnimationIndex"));
    }

    /// <summary>
    /// A copy with an unused ViewID starts at x -999 until data for it arrives. The first
    /// PLAYER_POS_AND_EULER event for view 4242 puts it exactly at (1, 0, 2) facing 90°; after the
    /// second, from x 1 toward x 3, one frame leaves it between 1.1 and 2.9, and 60 more bring it
    /// within 0.01 of 3.
    /// </summary>
    [Fact]
    public void OtherPlayersAvatarJumpsToItsFirstStateAndEasesToTheNext()
    {
        SpawnInRoom();
        GameObject other = OtherPlayersCopy(4242);
        Assert.Equal(-999f, other.transform.position.x);
        NetworkDataHendler handler = Find<NetworkDataHendler>("PHOTON CONTAINER");

        handler.OnEvent(new EventData { Code = (byte)DataSendTypes.PLAYER_POS_AND_EULER, CustomData = new object[] { 4242, new Vector3(1, 0, 2), new Vector3(0, 90, 0) } });
        Frames(1);
        Assert.Equal(new Vector3(1, 0, 2), other.transform.position);
        Assert.Equal(90f, other.transform.eulerAngles.y, 3);

        handler.OnEvent(new EventData { Code = (byte)DataSendTypes.PLAYER_POS_AND_EULER, CustomData = new object[] { 4242, new Vector3(3, 0, 2), new Vector3(0, 90, 0) } });
        Frames(1);
        Assert.InRange(other.transform.position.x, 1.1f, 2.9f);
        Frames(60);
        Assert.Equal(3f, other.transform.position.x, 2);
    }
}
