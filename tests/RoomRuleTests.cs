/*
 * Calls the stat, colour and option-menu methods directly inside a running home scene, then checks
 * the stored score, the bar colour bands, the option icon names and what a collectible does when
 * its room is too low. The values in these tests sit on band edges and limits.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoomRuleTests : GameTest
{
    /// <summary>
    /// For each of the six slots, reads "slot sprite, first child's name, child's sprite", so one
    /// string holds a slot's background, option id and icon.
    /// </summary>
    static string[] Art() => Enumerable.Range(0, 6)
        .Select(i => Go("MainCanvas/optionGroup").transform.GetChild(i))
        .Select(t => (t.GetComponent<Image>().sprite.name, t.GetChild(0)))
        .Select(p => p.Item1 + " " + p.Item2.name + " " + p.Item2.GetComponent<Image>().sprite.name).ToArray();

    [Fact]
    public void ScoreCountsOnlyTheStatChangeThatFitsInsideTheLimits()
    {
        EnterMainScene();
        // Starting from a fresh round, these calls set tiredness 95, joy 4, comfort 50 and health
        // 100 before scoring.
        Stats.ChangeTiredValue(-5);
        Stats.ChangeJoyValue(4);
        Stats.ChangeComfortValue(50);
        Stats.ChangeHealthValue(100);
        // tired 95+10 keeps 5, joy 4-10 keeps 4, comfort 10, health at 100 keeps 0: 6 * 19/40
        Stats.ChangeScore(new OptionAttri { pressureScore = 2, timeCost = 3, tiredChg = 10, joyChg = -10, comfortChg = 10, healthChg = 10 });
        Assert.Equal(2.85f, _gameplayData._curScore, 4);
        // landing exactly on 100 and on 0 counts in full
        Stats.ChangeScore(new OptionAttri { pressureScore = 1, timeCost = 2, tiredChg = 5, joyChg = -4 });
        Assert.Equal(4.85f, _gameplayData._curScore, 4);
        // a negative score is scaled the same way: health at 100 keeps 0, comfort 5 -> -2 * 5/10
        Stats.ChangeScore(new OptionAttri { pressureScore = -1, timeCost = 2, healthChg = 5, comfortChg = -5 });
        Assert.Equal(3.85f, _gameplayData._curScore, 4);
        Assert.Equal(3.85f, PlayerPrefs.GetFloat("CurScore"), 4);
        // ChangeScore updates the stored score and _curScore but not Stats.curScore. It also
        // leaves tiredness at 95, so the stat changes are only used for scoring, not applied.
        Assert.Equal(0f, Stats.curScore);
        Assert.Equal(95f, _gameplayData._curTired);
    }

    [Fact]
    public void BarColourBandsAreTwentyWideAndOverAHundredKeepsTheColour()
    {
        EnterMainScene();
        var bar = Get<AttriColorChg>("MainCanvas/joyBar");
        var img = Get<Image>("MainCanvas/joyBar");
        // Bands are 20 wide and a band's upper edge belongs to it: -5 and 20 give color0, 20.5 to
        // 40 give color1, and 80.5 to 100 give color4. A value over 100 keeps the previous colour,
        // so 100.5 follows the 50 before it and stays color2.
        foreach (var (v, c) in new[] { ("-5", bar.color0), ("20", bar.color0), ("20.5", bar.color1), ("40", bar.color1),
                     ("60", bar.color2), ("80", bar.color3), ("80.5", bar.color4), ("100", bar.color4), ("50", bar.color2), ("100.5", bar.color2) })
        {
            Cmd("call MainCanvas/joyBar AttriColorChg.RefreshColor " + v);
            Assert.Equal(c, img.color);
        }
    }

    [Fact]
    public void OptionIconsKeepIdDigitsOneTwoAndFourAndFillersFollowTheFirstDigit()
    {
        EnterMainScene();
        // The room at this point lists four usable 5xxx options and two greyed fillers with bg2
        // art.
        Cmd("tap 540 903");
        Assert.Equal(new[] { "UI/options/bg option5101 UI/options/option_5101_icon", "UI/options/bg option5102 UI/options/option_5102_icon",
            "UI/options/bg option5103 UI/options/option_5103_icon", "UI/options/bg option5301 UI/options/option_5301_icon",
            "UI/options/gray/bg2 option5401 UI/options/gray/option_5401_icon", "UI/options/gray/bg2 option5501 UI/options/gray/option_5501_icon" }, Art());

        // The short wait lets the cleared slots be removed before the next menu is built, so Art
        // reads only the new six.
        UI.ClearCurOptMenu();
        Cmd("wait 0.02");
        UI.DisplayItemOptions(new List<OptionAttri> { new OptionAttri { optionId = 1234 }, new OptionAttri { optionId = 23456 } });
        var a = Art();
        // An icon keeps digits 1, 2 and 4 of the id and puts 0 in place of the third digit. 1234
        // gives 1204, and 23456 gives 2305.
        Assert.Equal("UI/options/bg option1234 UI/options/option_1204_icon", a[0]);
        Assert.Equal("UI/options/bg option23456 UI/options/option_2305_icon", a[1]);
        // The filler slots take their ids from the first digit of the listed options: 2201 up to a
        // grey 2501.
        Assert.Equal("UI/options/bg option2201 UI/options/option_2201_icon", a[2]);
        Assert.Equal("UI/options/gray/bg2 option2501 UI/options/gray/option_2501_icon", a[5]);
        Assert.Equal(300f, Go("MainCanvas/optionPanel/areaName/areaExp/areaExpBar").transform.localPosition.x);

        UI.ClearCurOptMenu();
        Cmd("wait 0.02");
        // With no options at all, the six slots are all fillers, starting at 2001 and then a grey
        // 2101.
        UI.DisplayItemOptions(new List<OptionAttri>());
        a = Art();
        Assert.Equal("UI/options/bg option2001 UI/options/option_2001_icon", a[0]);
        Assert.Equal("UI/options/gray/bg2 option2101 UI/options/gray/option_2101_icon", a[1]);
    }

    [Fact]
    public void CollectibleNeedingHigherRoomsIsCountedButNotPlaced()
    {
        EnterMainScene();
        // Does option 2 in the bedroom, which completes 新枕头. That item needs bedroom level 2.
        Cmd("tap 252 1632", "click MainCanvas/optionGroup/optionbg 2", "click MainCanvas/optionGroup/optionbg 2");
        Assert.True(Go("MainCanvas/dialogBox").activeSelf);
        Assert.Equal("获得了<color=#FFE992FF>新枕头</color>！", Get<Text>("MainCanvas/dialogBox/content").text);
        Assert.Equal("UI/Collection/icon/1", Get<Image>("MainCanvas/dialogBox/image").sprite.name);
        // Because the level is too low, the dialog offers "notnow" and the item is counted but not
        // placed. Slot 1 stores "999" and its placed flag stays "0", while the new-item badge
        // still shows.
        Assert.True(Go("MainCanvas/dialogBox/notnow").activeSelf);
        Assert.False(Get<SpriteRenderer>("RoomContainer/coll_1").enabled);
        Assert.False(Get<cakeslice.Outline>("RoomContainer/coll_1").enabled);
        Assert.StartsWith("0,999,0,", PlayerPrefs.GetString("collectArray"));
        Assert.StartsWith("0,0,0,", PlayerPrefs.GetString("collectEquieArray"));
        Assert.Equal(1, PlayerPrefs.GetInt("haveNewColl"));
        Assert.True(Go("MainCanvas/newColl").activeSelf);
    }
}
