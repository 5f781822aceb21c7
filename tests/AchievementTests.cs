/*
 * Drives the collection panel, the ending-history panel and the save through the shared test base,
 * then checks the screen and the stored PlayerPrefs strings. Collection saves are 36
 * comma-separated slots: a count per item in "collectArray" and a 0/1 placed flag per item in
 * "collectEquieArray". Ending history is "endArray": space-separated 8-digit entries, each made of
 * four two-digit page ids. Tests set a save, call EnterMainScene, send clicks and taps through
 * Cmd, and compare the results. One test also restarts the program to check that values written
 * during a run are read back on the next start.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AchievementTests : GameTest
{
    const string C = "AchievementController/CollectionGamePnl/", E = "AchievementController/endingGamePnl/",
        Big = "AchievementController/BigEndPnl/", O = "click MainCanvas/optionGroup/optionbg";

    static string[] Saved(string key) => PlayerPrefs.GetString(key).Split(',');
    /// <summary>
    /// Builds a 36-slot collection string of "0"s with the given slots overwritten. For example,
    /// Slots((6, "1")) puts "1" in the seventh field.
    /// </summary>
    static string Slots(params (int i, string v)[] set)
    {
        var a = Enumerable.Repeat("0", 36).ToArray();
        foreach (var (i, v) in set) a[i] = v;
        return string.Join(",", a);
    }

    /// <summary>
    /// Lists the names of the direct children under a scene path, in order, so page contents can be
    /// compared as arrays.
    /// </summary>
    static string[] Children(string path) => Go(path).transform.Cast<Transform>().Select(t => t.name).ToArray();

    [Fact]
    public void TheCollectionShowsPagesOfNineAndPlacesOrRemovesAnUnlockedItem()
    {
        // 新枕头 (needs bedroom level 2) and 马克杯 (placed) are unlocked and new.
        PlayerPrefs.SetString("collectArray", Slots((1, "999"), (6, "999")));
        // Marks slot 6 as placed, so its placed badge shows and coll_6 starts visible.
        PlayerPrefs.SetString("collectEquieArray", Slots((6, "1")));
        PlayerPrefs.SetInt("haveNewColl", 1);
        EnterMainScene();
        Assert.True(Go("MainCanvas/newColl").activeSelf);
        Cmd("click MainCanvas/collectionBtn");
        Assert.False(Go("MainCanvas/newColl").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("haveNewColl"));
        // The first page holds nine item cells, collitem0 to collitem8.
        Assert.Equal(9, Go(C + "content").transform.childCount);
        // Slot 0 has a count of "0", so its cell shows the locked background and has no icon
        // child.
        Assert.Equal("UI/Collection/discollbg", Get<Image>(C + "content/collitem0/collImagebg").sprite.name);
        Assert.Null(Go(C + "content/collitem0/collImageBig"));
        Assert.Equal("UI/Collection/icon/1", Get<Image>(C + "content/collitem1/collImageBig").sprite.name);
        // Item 1 is unlocked but shown grey, because its room level is not met.
        Assert.NotNull(Go(C + "content/collitem1/collImagegray"));
        Assert.True(Go(C + "content/collitem1/collImageNew").activeSelf);
        Assert.True(Go(C + "content/collitem6/collImageequiebtn").activeSelf);

        Cmd("click " + C + "content/collitem0");
        Assert.False(Go(C + "equieBtn").activeSelf);
        // Opening item 1 and pressing equieBtn does not place it. The button reads "等级不足" because
        // item 1 needs bedroom level 2, and coll_1 stays hidden.
        Cmd("click " + C + "content/collitem1", "click " + C + "equieBtn");
        Assert.Equal(("新枕头", "等级不足"), (Get<Text>(C + "collborad/colltitle").text, Get<Text>(C + "equieBtn/Text").text));
        // The selection frame moves to item 1's cell, at local position (13, 637).
        Assert.Equal((13f, 637f), (Go(C + "collImageChooseBg").transform.localPosition.x, Go(C + "collImageChooseBg").transform.localPosition.y));
        Assert.Null(Go(C + "content/collitem1/collImageNew"));
        // Opening a new item changes its stored count from "999" to "1000" and removes its new
        // marker. This is how the code records that a new item has been seen.
        Assert.Equal("1000", Saved("collectArray")[1]);
        Assert.False(Get<SpriteRenderer>("coll_1").enabled);

        Cmd("click " + C + "content/collitem6");
        Assert.Equal("取消摆放", Get<Text>(C + "equieBtn/Text").text);
        // For a placed item, equieBtn toggles placement. Here the first press clears slot 6 to "0"
        // and hides coll_6, and the second press sets it back to "1" and shows coll_6 with its
        // outline.
        Cmd("click " + C + "equieBtn");
        Assert.Equal("摆放", Get<Text>(C + "equieBtn/Text").text);
        Assert.False(Go(C + "content/collitem6/collImageequiebtn").activeSelf);
        Assert.False(Get<SpriteRenderer>("coll_6").enabled);
        Assert.Equal("0", Saved("collectEquieArray")[6]);
        Cmd("click " + C + "equieBtn");
        Assert.True(Get<SpriteRenderer>("coll_6").enabled && Get<cakeslice.Outline>("coll_6").enabled);
        Assert.Equal("1", Saved("collectEquieArray")[6]);

        // Twelve items give two pages: nine on the first page and items 9 to 11 on the second. On
        // the last page the next arrow hides and the previous arrow shows.
        Cmd("click " + C + "next_end");
        Assert.Equal("2/2", Get<Text>(C + "pagenum").text);
        Assert.Equal(new[] { "collitem9", "collitem10", "collitem11" }, Children(C + "content"));
        Assert.Equal((false, true), (Go(C + "next_end").activeSelf, Go(C + "prve_end").activeSelf));
        Cmd("click " + C + "prve_end");
        Assert.Equal(("1/2", 9), (Get<Text>(C + "pagenum").text, Go(C + "content").transform.childCount));
    }

    [Fact]
    public void TheEndingHistoryShowsPagesOfFourOpensOneLargeAndDropsIt()
    {
        // Five entries give two pages of four. Each entry's four pairs are the ids of its four
        // ending images.
        string[] kept = { "00061116", "01071221", "02081322", "03091423", "04101520" };
        PlayerPrefs.SetString("endArray", string.Join(" ", kept));
        EnterMainScene();
        Cmd("click MainCanvas/endingBtn");
        Assert.Equal(new[] { "endbg0", "endbg1", "endbg2", "endbg3" }, Children(E + "content"));
        Assert.Equal("1/2", Get<Text>(E + "pagenum").text);
        Assert.Equal("精力充沛", Get<Text>(E + "content/endbg1/endtext").text);
        // The second pair of "01071221" is "07", so the entry's second image is UI/EndImage/07.
        Assert.Equal("UI/EndImage/07", Get<Image>(E + "content/endbg1/endimage2").sprite.name);
        Cmd("click " + E + "next_end");
        Assert.Equal(("2/2", false, true), (Get<Text>(E + "pagenum").text, Go(E + "next_end").activeSelf, Go(E + "prve_end").activeSelf));
        Assert.Equal(new[] { "endbg4" }, Children(E + "content"));
        Cmd("click " + E + "prve_end");
        Assert.Equal(("1/2", 4), (Get<Text>(E + "pagenum").text, Go(E + "content").transform.childCount));

        Cmd("click " + E + "next_end", "click " + E + "content/endbg4");
        // The big panel for endbg4 shows the four pairs of "04101520". The [12..] slice removes
        // the 12-character "UI/EndImage/" prefix.
        Assert.Equal(new[] { "04", "10", "15", "20" }, Enumerable.Range(1, 4).Select(i => Get<Image>(Big + "end" + i).sprite.name[12..]));
        Assert.Equal("还算平静", Get<Text>(Big + "name").text);
        // Dropping the opened entry closes the big panel and rewrites endArray without that entry.
        // The four entries left fit on one page, so the arrows and the page number are all hidden.
        Cmd("click " + Big + "dropBtn");
        Assert.False(Go(Big.TrimEnd('/')).activeSelf);
        Assert.Equal(string.Join(" ", kept.Take(4)), PlayerPrefs.GetString("endArray"));
        Assert.Equal((false, false, false), (Go(E + "prve_end").activeSelf, Go(E + "next_end").activeSelf, Go(E + "pagenum").activeSelf));
        Assert.Equal(new[] { "endbg0", "endbg1", "endbg2", "endbg3" }, Children(E + "content"));
    }

    [Fact]
    public void WhatTheGameChangesIsSavedAtOnceAndReadBackOnTheNextStart()
    {
        EnterMainScene();
        // Selects and then does the first bedroom option, and lets the unlock dialog time run out.
        // That one action leaves the time, score, bars, bed count and slot 0 that the next start
        // must read back.
        Cmd("tap 252 1632", O, O, "wait 2.5");
        _gameplayData._ChangeMusicValue(0.3f);
        _gameplayData._ChangeSoundValue(0.9f);
        _setDataToDefault.SetDefaultIntData("GameRoundCount", 3);
        _setDataToDefault.SetDefaultFloatData("CurJoy", 40);
        _setDataToDefault.SetDefaultBoolData("ThisGameTitle", true);
        _setDataToDefault.SetDefaultStringData("endArray", "00061116");

        // Restart clears every public static field of _gameplayData and boots again on the same
        // save file. Every asserted value therefore comes from the stored data, not from memory.
        Restart();
        Assert.Equal(new[] { 12f, 4f, 80f, 40f, 10f, 5f, 1f },
            new[] { _gameplayData._curTime, _gameplayData._curScore, _gameplayData._curTired, _gameplayData._curJoy, _gameplayData._curComfort, _gameplayData._curHealth, _gameplayData._curBedExp });
        Assert.Equal((1, 3, 1, 1, 1), (_gameplayData._curBedroomCount, _gameplayData._gameRoundCount, _gameplayData._thisGameTitle, _gameplayData._isGaming, _gameplayData._haveNewColl));
        Assert.Equal(("999", "1"), (_gameplayData._collectArray[0], _gameplayData._collectEquieArray[0]));
        Assert.Equal((0.3f, 0.9f, "00061116"), (_gameplayData._musicValue, _gameplayData._soundValue, PlayerPrefs.GetString("endArray")));

        EnterMainScene();
        Cmd("wait 0.5");
        Assert.Equal(4f, Stats.curScore);
        // The time bar is 40 wide per hour, so 12 hours give a width of 480.
        Assert.Equal(480f, Get<RectTransform>("MainCanvas/timeBar").sizeDelta.x, 2);
        Assert.True(Get<SpriteRenderer>("coll_0").enabled);
        Assert.True(Go("MainCanvas/newColl").activeSelf);
        // The endArray set through SetDefaultStringData holds one entry, so the ending history
        // shows one cell.
        Assert.Equal(1, Go("AchievementController/endingGamePnl/content").transform.childCount);

        // The start, its input ended, keeps what the game set last: the ending just kept.
        System.Console.SetIn(new System.IO.StringReader(string.Join("\n", Intro.Append("call EventSystem MainSceneUIControl.PlayEnding").Append("call EventSystem MainSceneUIControl.SaveEvent"))));
        // Runs the program's own entry point on the same save, with scripted console input that
        // plays and saves an ending. The second start then shows two history entries.
        Host.Main(new[] { save });
        Restart();
        EnterMainScene();
        Assert.Equal(2, Go("AchievementController/endingGamePnl/content").transform.childCount);
    }

    [Fact]
    public void TheCollectionStringsHold36SlotsCountUpToggleAndMarkANewItemOnce()
    {
        // Slot 0 is already new ("999") and slot 2 already has a count of 1.
        PlayerPrefs.SetString("collectArray", Slots((0, "999"), (2, "1")));
        EnterMainScene();
        // 看电视 brings 遥控器 to its need of 2: marked new (999) and placed; 睡一觉 only counts the new 小夜灯 on.
        Cmd("tap 828 1632", O, O);
        Assert.Equal(("999", "1"), (Saved("collectArray")[2], Saved("collectEquieArray")[2]));
        Cmd("wait 2.5", "tap 252 1632", O, O);
        // Slot 0's "999" becomes "1000" instead of being marked again, and it is not placed.
        // Because the item is not new, no dialog opens.
        Assert.Equal(("1000", "0"), (Saved("collectArray")[0], Saved("collectEquieArray")[0]));
        Assert.False(Go("MainCanvas/dialogBox").activeSelf);

        // Each addCollNum(3, 2) adds 2 to slot 3, so 0 + 2 + 2 stores "4".
        _gameplayData.addCollNum(3, 2);
        _gameplayData.addCollNum(3, 2);
        // SaveEquieColl flips a slot's placed flag. Slot 5 is flipped once, to "1", and slot 7 is
        // flipped twice, back to "0".
        _gameplayData.SaveEquieColl(5);
        _gameplayData.SaveEquieColl(7);
        _gameplayData.SaveEquieColl(7);
        _gameplayData._ChangeHaveNewColl(1);
        Assert.Equal(("4", "1", "0"), (Saved("collectArray")[3], Saved("collectEquieArray")[5], Saved("collectEquieArray")[7]));
        // InitCollData(false) refills the cleared array from the stored strings.
        _gameplayData._collectArray = null;
        _gameplayData.InitCollData(false);
        Assert.Equal(("4", "1"), (_gameplayData._collectArray[3], _gameplayData._collectEquieArray[5]));
        // InitCollData(true) writes fresh 36-zero strings and a stored haveNewColl of 0. The
        // in-memory _haveNewColl is left at 1.
        _gameplayData.InitCollData(true);
        Assert.Equal((Slots(), Slots(), 0, 1), (PlayerPrefs.GetString("collectArray"), PlayerPrefs.GetString("collectEquieArray"), PlayerPrefs.GetInt("haveNewColl"), _gameplayData._haveNewColl));
    }

    [Fact]
    public void TheEndingHistoryKeepsTwentyAndDropRemovesTheOpenedOne()
    {
        // Six entries: "00061116", "01061117", up to "05061121".
        var kept = Enumerable.Range(0, 6).Select(i => "0" + i + "0611" + (16 + i)).ToList();
        PlayerPrefs.SetString("endArray", string.Join(" ", kept));
        EnterMainScene();
        Cmd("click MainCanvas/endingBtn", "click " + E + "content/endbg1", "click " + Big + "dropBtn");
        // Dropping endbg1 removes "01061117" and leaves the other five in order.
        kept.RemoveAt(1);
        Assert.Equal(string.Join(" ", kept), PlayerPrefs.GetString("endArray"));
        Assert.Equal(new[] { "累坏了", "有点闷", "身体欠佳", "还算平静" },
            Enumerable.Range(0, 4).Select(i => Get<Text>(E + "content/endbg" + i + "/endtext").text));

        Cmd("call EventSystem MainSceneUIControl.PlayEnding");
        // n saved entries -> the history after keeping 00061116
        string Hist(int n) => string.Join(" ", Enumerable.Range(10, n).Select(i => i + "061116"));
        // Each case stores n entries of the form "10061116", "11061116" and so on, then saves the
        // ending just played. Up to 19 old entries, the new one is added at the end. At 20, the
        // [9..] slice drops the oldest entry and its space, so 20 are kept.
        foreach (var (n, want) in new[] { (0, "00061116"), (1, "10061116 00061116"), (19, Hist(19) + " 00061116"), (20, Hist(20)[9..] + " 00061116") })
        {
            PlayerPrefs.SetString("endArray", Hist(n));
            Cmd("call EventSystem MainSceneUIControl.SaveEvent");
            Assert.Equal(want, PlayerPrefs.GetString("endArray"));
        }
    }
}
