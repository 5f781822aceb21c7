/*
 * Plays the home scene through week changes, the phone chat, the final ending pages and a few
 * helper methods, and checks the stats, pages and saves they produce. Week-end stats and ending
 * page ids are tested as tables of inputs and expected outputs. Each row runs on the same scene
 * after the previous one, so every row sets all its inputs again first.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WeekAndEndingTests : GameTest
{
    /// <summary>
    /// Opt matches the phone's message option buttons. Go returns the first match, and
    /// Engine.FindAll returns all of them.
    /// </summary>
    const string End = "MainCanvas/endGamePnl/", Opt = "MainCanvas/phone/msgOptions/msgOptBtn(Clone)";

    /// <summary>
    /// Keeps only the two-digit page id of an ending image.
    /// </summary>
    static string Page(string path) => Get<Image>(path).sprite.name.Replace("UI/EndImage/", "");

    [Fact]
    public void AWeekEndsOneSecondAfterItsTimeRunsOut()
    {
        EnterMainScene();
        const string o = "click MainCanvas/optionGroup/optionbg", o3 = o + " 3";
        // 睡一觉 4 (its unlock dialog covers the physics corner for 2 s), 看电影 5, 做饭 3, 拉伸 2, 上网 2: tired 90, joy 30, comfort 25, health 15, total -20.
        // A room tapped in the second before the week ends is ignored.
        Cmd("tap 252 1632", o, o, "wait 2", "tap 828 1632", o3, o3, "tap 828 1248", o, o, "tap 540 903", o3, o3, "tap 252 1248", o3, o3, "tap 252 1632", o, o, "wait 0.8");
        // The week's time has run out, but 0.8 s later the date still shows week 0. It turns to
        // week 1 within the next 3 s.
        Assert.Equal("第0周", Get<Text>("MainCanvas/dateDis").text);
        Cmd("wait 3");
        Assert.Equal("第1周", Get<Text>("MainCanvas/dateDis").text);
        Assert.Equal(1, PlayerPrefs.GetInt("CurDay"));
        // The total 15 + 25 + 30 - 90 = -20 falls in band 2. That sets the spirit of the new week,
        // head_2, bgm_2 and each item's spiritDem.
        Assert.Equal(2, PlayerPrefs.GetInt("CurSpirit"));
        Assert.Equal(16f, PlayerPrefs.GetFloat("CurTime"));
        // Band 2 takes 10 off joy and comfort. Tiredness goes from 90 to 86, and health is kept.
        Assert.Equal(new[] { 86f, 20f, 15f, 15f }, new[] { "CurTired", "CurJoy", "CurComfort", "CurHealth" }.Select(k => PlayerPrefs.GetFloat(k)));
        Assert.All(Stats.itemListOfCurDay, it => Assert.Equal(2, it.spiritDem));
        Assert.Equal("UI/head/head_2", Get<Image>("MainCanvas/headIcon").sprite.name);
        Assert.Equal("bgm_2", Get<AudioSource>("Main Camera").clip.name);
        Assert.Equal(1, Go("MainCanvas/phone/msgOptions").transform.childCount);
        Assert.Contains(Get<SendMsgButton>(Opt).msgId, new[] { 12001, 12002 });
    }

    [Fact]
    public void ChatSendsTheIdleMessageThenTheReplyAndKeepsTheTwoLatestTriggeredOnes()
    {
        EnterMainScene();
        // The first message option is one of the two idle messages.
        int id = Get<SendMsgButton>(Opt).msgId;
        Assert.Contains(id, new[] { 11001, 11002 });
        Cmd("click " + Opt);
        var chat = Go("MainCanvas/phone/chatContent").transform;
        Assert.Null(Go(Opt));
        // Sending a message costs half an hour, so 16 becomes 15.5 and the time bar shows 15.5 ×
        // 40 = 620.
        Assert.Equal(15.5f, PlayerPrefs.GetFloat("CurTime"));
        Assert.Equal(id == 11001 ? "今天好累啊。" : "什么都不想做。", chat.GetChild(0).GetComponentInChildren<Text>().text);
        // The reply bubble is added between 0.5 s and 0.6 s after sending.
        Cmd("wait 0.5");
        Assert.Equal(1, chat.childCount);
        Cmd("wait 0.1");
        Assert.Equal("bblRight(Clone)", chat.GetChild(1).name);
        Assert.Equal(id == 11001 ? "早点休息吧。" : "那就歇一会儿。", chat.GetChild(1).GetComponentInChildren<Text>().text);
        Assert.Equal(620f, Get<RectTransform>("MainCanvas/timeBar").sizeDelta.x, 2);

        // After three triggered messages, the list holds the idle message and the two latest.
        // 20001 has been dropped.
        Cmd("call EventSystem ChatSystem.AddTriggeredMsgToList 20001", "call EventSystem ChatSystem.AddTriggeredMsgToList 20002",
            "call EventSystem ChatSystem.AddTriggeredMsgToList 20003");
        var ids = Get<ChatSystem>("EventSystem").sendMsgIdList;
        Assert.Equal(new[] { 20002, 20003 }, ids.Skip(1));
        // The idle option's text depends on the parity of its id. An odd id gives "好累" and an even
        // one gives "不想动".
        Assert.Equal(new[] { 0, 1, 2 }.Select(i => i == 0 ? (ids[0] % 2 == 1 ? "好累" : "不想动") : i == 1 ? "升级了" : "新的一周"),
            Engine.FindAll(Opt).Select(b => b.GetComponentInChildren<Text>().text));
    }

    [Fact]
    public void AfterTheLastWeekTheFourPagesShowOneAtATimeAndKeepSavesTheEnding()
    {
        EnterMainScene();
        // Moving past day 9 ends the game. IsGaming becomes 0, the round count becomes 1, and
        // LastGameEnding becomes 16, the last pair of the ending.
        _gameplayData._ChangeCurDay(9);
        Cmd("call GlobalController MainStatsCulculate.ChangeDay", "wait 1");
        Assert.Equal(new[] { "00", "06", "11", "16" }, Enumerable.Range(1, 4).Select(i => Page(End + "EndPage" + i)));
        Assert.Equal((0, 1, 16), (PlayerPrefs.GetInt("IsGaming"), PlayerPrefs.GetInt("GameRoundCount"), PlayerPrefs.GetInt("LastGameEnding")));
        Assert.Equal("第一次在这里生活。", Get<Text>(End + "endContent").text);
        // A click that comes while a page is still changing is ignored. After two quick clicks
        // only page 2 is shown, and page 3 stays transparent.
        Cmd("click " + End + "nextend", "wait 2.5", "click " + End + "nextend", "click " + End + "nextend", "wait 0.3");
        Assert.Equal(1f, Get<Image>(End + "EndPage2").color.a);
        Assert.Equal(0f, Get<Image>(End + "EndPage3").color.a);
        Assert.Equal("大部分时间都在床上。", Get<Text>(End + "endContent").text);
        Cmd("wait 1", "click " + End + "nextend", "wait 1.3", "click " + End + "nextend", "wait 1.3");
        Assert.Equal("十周过去，还是很累。", Get<Text>(End + "endContent").text);
        // The save button stays hidden until the last click shows the summary with all four
        // images.
        Assert.False(Go(End + "saveButton").activeSelf);
        Cmd("click " + End + "nextend");
        Assert.Equal("累坏了", Get<Text>(End + "endContent").text);
        Assert.Equal(new[] { "00", "06", "11", "16" }, Enumerable.Range(1, 4).Select(i => Page(End + "finishbox/endimage" + i)));
        Assert.True(Go(End + "dropButton").activeSelf);
        // Saving writes the ending to endArray and returns to the start scene.
        Cmd("click " + End + "saveButton");
        Assert.Equal("00061116", PlayerPrefs.GetString("endArray"));
        Assert.Null(Go("MainCanvas"));
        Assert.NotNull(Go("Canvas/startbtn"));
    }

    [Fact]
    public void HelpersChangeTheSceneFadeAGroupHoldASecondClickAndFindATaggedChild()
    {
        // LoadScene is added at run time so that its fade and scene change can be called directly.
        // The panel's alpha goes from 1 to 0 in under 0.9 s.
        Go("GameStartSceneController").AddComponent<LoadScene>();
        Cmd("call GameStartSceneController LoadScene.FadeCanvasGroup Canvas/chatPanel", "wait 0.4");
        Assert.InRange(Get<CanvasGroup>("Canvas/chatPanel").alpha, 0.3f, 0.7f);
        Cmd("wait 0.5");
        Assert.Equal(0f, Get<CanvasGroup>("Canvas/chatPanel").alpha);
        Cmd("call GameStartSceneController LoadScene.ChangeScene MainScene", "wait 2.5");
        Assert.Null(Go("Canvas"));

        var bed = Go("RoomContainer/bed").transform;
        // Finds the first child tagged "Room". When no child has the tag, it returns null.
        Assert.Equal("Room/bedroom_1", bed.FindComponentInChildWithTag<SpriteRenderer>("Room").sprite.name);
        Assert.Null(bed.FindComponentInChildWithTag<SpriteRenderer>("RoomItems"));

        // While the option group's play animation runs, clicking the selected option does nothing
        // and the time stays 16. One second later, the same click does it.
        Cmd("tap 252 1632", "click MainCanvas/optionGroup/optionbg", "call MainCanvas/optionGroup OptionGroup.StartPlayAnim 1",
            "click MainCanvas/optionGroup/optionbg");
        Assert.Equal(16f, PlayerPrefs.GetFloat("CurTime"));
        Assert.True(Get<OptionGroup>("MainCanvas/optionGroup").isPlayingAnim);
        Cmd("wait 1", "click MainCanvas/optionGroup/optionbg");
        Assert.Equal(12f, PlayerPrefs.GetFloat("CurTime"));
    }

    [Fact]
    public void TheWeeksBandComesFromTheStatsTotalAndSetsTheCutsAndTheTirednessDrift()
    {
        EnterMainScene();
        // tired, joy, comfort, health (total h + c + j - t) -> band, joy, comfort and tired after the week
        foreach (var (t, j, c, h, band, j2, c2, t2) in new (float, float, float, float, int, float, float, float)[] {
            (90, 3, 23, 43, 1, 0, 18, 86), (80, 20, 20, 20, 2, 10, 10, 77), (0, 20, 20, 19, 2, 10, 10, 5),
            (0, 20, 20, 20, 3, 5, 5, 5), (20, 50, 50, 59, 3, 35, 35, 23), (20, 50, 50, 60, 4, 30, 30, 23),
            (50, 90, 90, 89, 4, 70, 70, 50), (0, 70, 70, 80, 5, 40, 40, 5) })
        {
            // Each stat is moved by its difference from the current value, so it lands on the
            // value in the row.
            Stats.ChangeTiredValue(t - _gameplayData._curTired);
            Stats.ChangeJoyValue(j - _gameplayData._curJoy);
            Stats.ChangeComfortValue(c - _gameplayData._curComfort);
            Stats.ChangeHealthValue(h - _gameplayData._curHealth);
            // The bands are decided by the total h + c + j - t. In the first row, 43 + 23 + 3 - 90
            // = -21 gives band 1. Pairs of totals on either side of each cut (-21/-20, 59/60,
            // 139/140, 219/220) show the bands change there. Joy and comfort lose 5, 10, 15, 20 or
            // 30 for bands 1 to 5, and joy stops at 0. Tiredness moves toward 50: 90 to 86, 80 to
            // 77, 20 to 23, 0 to 5, and 50 stays.
            Cmd("call GlobalController MainStatsCulculate.ChangeDay");
            Assert.Equal((band, j2, c2, h, t2), (Stats.curSpriValue, _gameplayData._curJoy, _gameplayData._curComfort, _gameplayData._curHealth, _gameplayData._curTired));
        }
    }

    [Fact]
    public void TheEndingPagesComeFromTheLastEndingTheMostUsedRoomTheScoreAndTheMoodCategory()
    {
        EnterMainScene();
        string[] rooms = { "CurBedroomCount", "CurLivingCount", "CurReadingCount", "CurKitchenCount", "CurExerciseCount" };
        // last ending, room counts, score, week bands counted, tired, comfort, joy, health -> the four page ids
        foreach (var (last, counts, score, bands, tired, comfort, joy, health, want) in new (int, string, float, string, float, float, float, float, string)[] {
            (0, "00000", 199.9f, "00000", 20.5f, 0, 0, 0, "00061116"), (16, "01100", 200, "10000", 20, 0, 0, 0, "01071221"),
            (20, "00011", 399.9f, "01000", 0, 79.9f, 0, 0, "05091317"), (21, "20200", 400, "02200", 0, 80, 0, 0, "01061422"),
            (25, "00001", 500, "00100", 0, 0, 79.9f, 0, "05101518"), (17, "00100", 0, "00200", 0, 0, 80, 0, "02081123"),
            (18, "00000", 0, "00010", 0, 0, 0, 79.9f, "03061119"), (19, "00000", 0, "00120", 0, 0, 0, 80, "04061124"),
            (23, "00000", 0, "00001", 0, 0, 93.9f, 0, "03061120"), (24, "00000", 0, "00012", 0, 0, 94, 0, "04061125") })
        {
            // The first page follows the last ending: 0 gives 00, 16 and 21 give 01, and 20 and 25
            // give 05.
            _gameplayData._lastGameEnding = last;
            for (int i = 0; i < 5; i++)
            {
                // The room counts are digits for the bedroom, living, reading, kitchen and
                // exercise rooms. The second page is 06 plus the index of the first most-used
                // room, so ties go to the earlier room: "00011" gives 09 and "20200" gives 06.
                PlayerPrefs.SetInt(rooms[i], counts[i] - '0');
                _gameplayData._curSpiritArray[i] = bands[i] - '0';
            }
            PlayerPrefs.SetFloat("CurScore", score);
            (_gameplayData._curTired, _gameplayData._curComfort, _gameplayData._curJoy, _gameplayData._curHealth) = (tired, comfort, joy, health);
            Cmd("call EventSystem MainSceneUIControl.PlayEnding");
            Assert.Equal(want, string.Concat(Enumerable.Range(1, 4).Select(i => Page(End + "EndPage" + i))));
            // The last pair of the ending just played is stored as LastGameEnding, and the next
            // row then sets its own value.
            Assert.Equal(int.Parse(want[6..]), PlayerPrefs.GetInt("LastGameEnding"));
        }
    }
}
