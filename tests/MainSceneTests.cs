/*
 * Plays the start scene into the home scene and checks what the first screen, a room tap and
 * option choices do to the rooms, bars, sounds, collectibles and stored PlayerPrefs. Every test
 * begins from a fresh save and follows the same route: intro clicks, the start button, the loading
 * wait, then taps and option clicks. Choosing an option takes two clicks: the first selects it and
 * the second does it. Several tests write PlayerPrefs before Restart to check how a saved round is
 * resumed or replaced.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainSceneTests : GameTest
{
    /// <summary>
    /// The trailing space lets a slot number be appended, as in Pick + 3.
    /// </summary>
    const string Pick = "click MainCanvas/optionGroup/optionbg ";
    /// <summary>
    /// Returns the nth child of the option group, counting both enabled and disabled slots.
    /// </summary>
    static Transform Slot(int n) => Go("MainCanvas/optionGroup").transform.GetChild(n);
    static string Art(Transform t) => t.GetComponent<Image>().sprite.name;
    static string Sprite(string path) => Get<Image>(path).sprite.name;

    [Fact]
    public void StartButtonLoadsTheHomeResumingARoundOrStartingANewOne()
    {
        // A fresh save starts as a first game that is not in a round, with tiredness at 100 and
        // kitchen level 1.
        Assert.Equal(1, PlayerPrefs.GetInt("IsFirstGame"));
        Assert.Equal(0, PlayerPrefs.GetInt("IsGaming"));
        Assert.Equal(100f, PlayerPrefs.GetFloat("CurTired"));
        Assert.Equal(1, PlayerPrefs.GetInt("CurKitchenLv"));
        // At 0.9 s after the start click, the scene is not yet loaded and the goHome image has
        // faded almost to nothing. The home controller appears by 1.1 s.
        Cmd("mouse", "mouse", "mouse", "mouse", "wait 1.2", "click Canvas/startbtn", "wait 0.9");
        Assert.True(Get<Image>("Canvas/goHome").color.a < 0.2f);
        Assert.Null(Go("GlobalController"));
        Cmd("wait 0.2");
        Assert.NotNull(Go("GlobalController"));
        Assert.Equal(1, PlayerPrefs.GetInt("IsGaming"));
        // Selects and does option 3 in the bedroom once. That uses 2 of the 16 hours and raises
        // comfort to 5.
        Cmd("wait 2.5", "tap 252 1632", Pick + 3, Pick + 3);

        Restart();
        EnterMainScene();
        // IsGaming is 1, so the next start resumes the round with 14 hours and comfort 5.
        Assert.Equal(14f, _gameplayData._curTime);
        Assert.Equal(5f, _gameplayData._curComfort);

        // With IsGaming set to 0, the start begins a new round. Day, time, comfort and score
        // reset, but the bedroom level and the collection are kept.
        PlayerPrefs.SetInt("IsGaming", 0);
        PlayerPrefs.SetInt("CurDay", 6);
        PlayerPrefs.SetFloat("CurScore", 30);
        PlayerPrefs.SetInt("CurBedroomLv", 2);
        // "999" followed by 35 copies of ",0" is a 36-slot string with only slot 0 set.
        PlayerPrefs.SetString("collectArray", "999" + new string(',', 35).Replace(",", ",0"));
        PlayerPrefs.Save();
        Restart();
        EnterMainScene();
        Assert.Equal(0, _gameplayData._curDay);
        Assert.Equal(16f, _gameplayData._curTime);
        Assert.Equal(0f, _gameplayData._curComfort);
        Assert.Equal(0f, PlayerPrefs.GetFloat("CurScore"));
        Assert.Equal("第0周", Get<Text>("MainCanvas/dateDis").text);
        Assert.NotNull(Go("RoomContainer/bed/bedroom_2(Clone)"));
        Assert.Equal("999", _gameplayData._collectArray[0]);
        Assert.Equal(1, PlayerPrefs.GetInt("IsGaming"));
    }

    [Fact]
    public void HomeOpensWithTheSavedRoomsWeekBarsMoodAndCollectibles()
    {
        // A saved level above 5 opens the room at level 5.
        foreach (var (k, v) in new[] { ("IsGaming", 1), ("CurDay", 3), ("CurSpirit", 3), ("CurBedroomLv", 6), ("CurKitchenLv", 3), ("haveNewColl", 1) })
            PlayerPrefs.SetInt(k, v);
        // These values decide the bar colours checked below.
        foreach (var (k, v) in new[] { ("CurJoy", 50f), ("CurHealth", 90f), ("CurComfort", 30f), ("CurTired", 40f) })
            PlayerPrefs.SetFloat(k, v);
        PlayerPrefs.SetString("collectEquieArray", "1" + new string(',', 35).Replace(",", ",0"));
        PlayerPrefs.Save();
        Restart();
        // At 1.3 s the enter panel is mid-fade. It is gone 2.5 s later.
        Cmd("mouse", "mouse", "mouse", "mouse", "wait 1.2", "click Canvas/startbtn", "wait 1.3");
        Assert.InRange(Get<CanvasGroup>("MainCanvas/enterPanel").alpha, 0.1f, 0.9f);
        Cmd("wait 2.5");
        Assert.False(Go("MainCanvas/enterPanel").activeSelf);
        Assert.NotNull(Go("RoomContainer/bed/bedroom_5(Clone)"));
        Assert.NotNull(Go("RoomContainer/kitchen/kitchen_3(Clone)"));
        Assert.NotNull(Go("RoomContainer/tv/living_1(Clone)"));
        // CurDay 3 shows "第3周", and CurSpirit 3 selects head_3 and bgm_3.
        Assert.Equal("第3周", Get<Text>("MainCanvas/dateDis").text);
        Assert.Equal("UI/head/head_3", Sprite("MainCanvas/headIcon"));
        Assert.Equal("bgm_3", Get<AudioSource>("Main Camera").clip.name);
        var joy = Get<AttriColorChg>("MainCanvas/joyBar");
        Assert.Equal(joy.color2, Get<Image>("MainCanvas/joyBar").color);
        // A joy of 50 gives a width of 250, or 5 per point. It falls in the band of color2.
        Assert.Equal(250f, ((RectTransform)Go("MainCanvas/joyBar").transform).sizeDelta.x, 2);
        Assert.Equal(joy.color4, Get<Image>("MainCanvas/healthBar").color);
        Assert.Equal(joy.color1, Get<Image>("MainCanvas/comfortBar").color);
        // A tiredness of 40 shows color2, whereas a value of 40 on the joy bar gives color1.
        Assert.Equal(joy.color2, Get<Image>("MainCanvas/tireBar").color);
        // Equip slot 0 is "1", so coll_0 is drawn with its outline. coll_1 is not outlined.
        Assert.True(Get<SpriteRenderer>("RoomContainer/coll_0").enabled);
        Assert.True(Get<cakeslice.Outline>("RoomContainer/coll_0").enabled);
        Assert.False(Get<cakeslice.Outline>("RoomContainer/coll_1").enabled);
        Assert.True(Go("MainCanvas/newColl").activeSelf);
    }

    [Fact]
    public void TappingARoomOutlinesItAndListsItsOptions()
    {
        // A tap 1.1 s after the start click, before the home has opened, only makes a hit effect
        // and lists no options. The effect is gone 2.1 s later.
        Cmd("mouse", "mouse", "mouse", "mouse", "wait 1.2", "click Canvas/startbtn", "wait 1.1", "tap 252 1632");
        Assert.NotNull(Go("hitEffect(Clone)"));
        Assert.Equal(0, Go("MainCanvas/optionGroup").transform.childCount);
        Cmd("wait 2.1");
        Assert.Null(Go("hitEffect(Clone)"));

        // The first real tap outlines the bedroom items with colour 1 and fills six slots: three
        // usable options and three disabled ones.
        Cmd("tap 252 1632");
        var items = Get<cakeslice.Outline>("RoomContainer/bed/bedroom_1(Clone)/items");
        Assert.Equal(1, items.color);
        var group = Go("MainCanvas/optionGroup").transform;
        Assert.Equal(6, group.childCount);
        Assert.Equal(new[] { "optionbg", "optionbg", "optionbg", "disableOption", "disableOption", "disableOption" },
            System.Linq.Enumerable.Select(System.Linq.Enumerable.Range(0, 6), i => group.GetChild(i).name));
        Assert.Equal("UI/options/option_1102_icon", Art(Slot(1).Find("option1102")));
        Assert.Equal("卧室", Get<Text>("MainCanvas/optionPanel/areaName/areaNameText").text);
        // At level 1 with no experience, the room's experience bar shows 0.85.
        Assert.Equal(0.85f, Get<Image>("MainCanvas/optionPanel/areaName/areaExp/areaExpBar").fillAmount, 3);
        // The room name box slides in from the left and reaches x 820 after about a second.
        Assert.True(Go("MainCanvas/roomNameBox").transform.position.x < 800);
        Assert.Equal("sfx_click", Get<AudioSource>("SoundManager").lastOneShot.name);
        Cmd("wait 1");
        Assert.Equal(820f, Go("MainCanvas/roomNameBox").transform.position.x, 1);

        // Tapping the selected room again removes its outline and clears the option group.
        Cmd("tap 252 1632");
        Assert.Equal(0, items.color);
        Assert.Equal(0, group.childCount);
    }

    [Fact]
    public void ChoosingAnOptionSelectsItThenDoesIt()
    {
        // The option data reads the same on a device whose decimal separator is a comma.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        // Bedroom level 4 makes more of the bedroom's options available.
        PlayerPrefs.SetInt("CurBedroomLv", 4);
        EnterMainScene();
        Cmd("tap 252 1632", Pick + 1, Pick + 3);
        Assert.Equal("UI/options/bg", Art(Slot(0)));
        Assert.Equal("发呆", Get<Text>("MainCanvas/optionPanel/optionTitle").text);
        Cmd(Pick + 1, "wait 0.4");
        // Selecting an option only previews it, so the time stays at 16.
        Assert.Equal(16f, _gameplayData._curTime);
        Assert.Equal("睡一觉", Get<Text>("MainCanvas/optionPanel/optionTitle").text);
        Assert.Equal("躺下好好睡一觉。", Get<Text>("MainCanvas/optionPanel/optionText").text);
        // The selected slot gets the bg2 art and a play button. The other slots keep bg and have
        // no play button.
        Assert.Equal("UI/options/bg2", Art(Slot(0)));
        Assert.Equal("UI/options/bg", Art(Slot(2)));
        Assert.Equal("UI/options/play", Art(Slot(0).Find("optionPlaybtn")));
        Assert.Null(Slot(2).Find("optionPlaybtn"));
        // During the preview, the arrows for the stats this option changes blink. Joy is
        // unchanged, so neither joy arrow shows.
        foreach (var h in new[] { "tiredDn", "comfortUp", "healthUp" })
            Assert.InRange(Get<Image>("MainCanvas/" + h).color.a, 0.1f, 0.9f);
        Assert.False(Go("MainCanvas/joyUp").activeSelf);
        Assert.False(Go("MainCanvas/joyDn").activeSelf);
        // The cost bar uses the same 40 per hour as the time bar: 4 hours give a width of 160.
        Assert.Equal(160f, ((RectTransform)Go("MainCanvas/timeCost").transform).sizeDelta.x, 2);

        // A second click on the selected option does it. It costs 4 hours (16 to 12), takes 20
        // tiredness off 100 and adds 1 bedroom use and 1 experience. The experience bar drops from
        // 0.85 to 0.71.
        Cmd(Pick + 1);
        Assert.Equal(4f, PlayerPrefs.GetFloat("CurScore"));
        Assert.Equal(80f, PlayerPrefs.GetFloat("CurTired"));
        Assert.Equal(10f, PlayerPrefs.GetFloat("CurComfort"));
        Assert.Equal(5f, PlayerPrefs.GetFloat("CurHealth"));
        Assert.Equal(12f, PlayerPrefs.GetFloat("CurTime"));
        Assert.Equal(new Vector3(-3.2f, 1.5f, -6), Go("Char").transform.localPosition);
        Assert.Equal(1, PlayerPrefs.GetInt("CurBedroomCount"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("CurBedExp"));
        Assert.Equal(0.71f, Get<Image>("MainCanvas/optionPanel/areaName/areaExp/areaExpBar").fillAmount, 3);
        Assert.Equal("sfx_do", Get<AudioSource>("SoundManager").lastOneShot.name);
        Assert.False(Go("MainCanvas/tiredDn").activeSelf);

        // Selects option 3 and does it once more. The unhappy face is still hidden at this point.
        Cmd("tap 252 1632", Pick + 3, Pick + 3, Pick + 3, Pick + 3);
        Assert.False(Go("Char/look/nohappy").activeSelf);
        // Doing option 3 again brings joy to 0 and shows the unhappy face. Three uses at 2 hours
        // each bring the time from 12 to 6.
        Cmd(Pick + 3, Pick + 3);
        Assert.True(Go("Char/look/nohappy").activeSelf);
        Assert.Equal(3f, PlayerPrefs.GetFloat("CurHealth"));
        Assert.Equal(25f, PlayerPrefs.GetFloat("CurComfort"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("CurJoy"));
        Assert.Equal(6f, PlayerPrefs.GetFloat("CurTime"));
        // The face hides again 1.6 s later.
        Cmd("wait 1.6");
        Assert.False(Go("Char/look/nohappy").activeSelf);
    }

    [Fact]
    public void EnoughProgressLevelsTheRoomUp()
    {
        EnterMainScene();
        // Select, do, select: one use of option 3 leaves the bedroom at level 1.
        Cmd("tap 252 1632", Pick + 3, Pick + 3, Pick + 3);
        Assert.NotNull(Go("RoomContainer/bed/bedroom_1(Clone)"));
        // The second use levels the bedroom up. The level-1 prefab is swapped for bedroom_2, now
        // outlined, level-up particles play, and the stored level becomes 2 with experience reset
        // to 0.
        Cmd(Pick + 3);
        Assert.Null(Go("RoomContainer/bed/bedroom_1(Clone)"));
        Assert.Equal(2, System.Linq.Enumerable.Count(Engine.FindAll("par_levelup(Clone)"), d => d.GetComponent<ParticleSystem>().isPlaying));
        Assert.Equal(1, Go("RoomContainer/bed").transform.childCount);
        Assert.Equal(1, Get<cakeslice.Outline>("RoomContainer/bed/bedroom_2(Clone)").color);
        Assert.True(Get<ParticleSystem>("RoomContainer/bed/bedroom_2(Clone)/items/par_levelup(Clone)").isPlaying);
        Assert.Equal(2, PlayerPrefs.GetInt("CurBedroomLv"));
        Assert.Equal(0f, PlayerPrefs.GetFloat("CurBedExp"));
        // The room stays selected at its new level, as item 121, with three option buttons and a
        // fresh experience bar.
        Assert.Equal(121, Stats.curItem.itemId);
        Assert.Equal(3, Go("MainCanvas/optionGroup").GetComponentsInChildren<OptionButton>().Length);
        Assert.Equal(0.85f, Get<Image>("MainCanvas/optionPanel/areaName/areaExp/areaExpBar").fillAmount, 3);
    }

    [Fact]
    public void ReachingACollectiblesNeedShowsItAndPlacesIt()
    {
        EnterMainScene();
        // Selects and does option 1, which brings the night light's count to its need.
        Cmd("tap 252 1632", Pick + 1, Pick + 1);
        Assert.True(Go("MainCanvas/dialogBox").activeSelf);
        Assert.Equal("获得了<color=#FFE992FF>小夜灯</color>！", Get<Text>("MainCanvas/dialogBox/content").text);
        Assert.Equal("UI/Collection/icon/0", Sprite("MainCanvas/dialogBox/image"));
        // "notnow" stays hidden, because the item's room requirement is met and it is placed at
        // once. Its count is stored as "999" and its placed flag as "1".
        Assert.False(Go("MainCanvas/dialogBox/notnow").activeSelf);
        Assert.True(Go("MainCanvas/newColl").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("haveNewColl"));
        Assert.True(Get<SpriteRenderer>("RoomContainer/coll_0").enabled);
        Assert.True(Get<cakeslice.Outline>("RoomContainer/coll_0").enabled);
        Assert.StartsWith("999,0,", PlayerPrefs.GetString("collectArray"));
        Assert.StartsWith("1,0,", PlayerPrefs.GetString("collectEquieArray"));
        // The unlock dialog is still open at 1.8 s and closed by 2.0 s.
        Cmd("wait 1.8");
        Assert.True(Go("MainCanvas/dialogBox").activeSelf);
        Cmd("wait 0.2");
        Assert.False(Go("MainCanvas/dialogBox").activeSelf);
    }
}
