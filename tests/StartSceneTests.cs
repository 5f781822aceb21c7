/*
 * Checks that the intro reveals one chat bubble per click, enables the start button after the last
 * one and then ignores further clicks.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartSceneTests : GameTest
{
    [Fact]
    public void IntroShowsBubblesOneAClickThenTheTitleAndTheStartButton()
    {
        Cmd("wait 0.6");
        Assert.Equal(1f, Get<CanvasGroup>("Canvas/chatPanel/bubble0").alpha);
        Assert.Equal(0f, Get<CanvasGroup>("Canvas/chatPanel/bubble1").alpha);
        // Each click shows the next bubble fully within 0.6 s.
        Cmd("mouse", "wait 0.6");
        Assert.Equal(1f, Get<CanvasGroup>("Canvas/chatPanel/bubble1").alpha);
        Cmd("mouse", "mouse", "wait 0.6");
        Assert.Equal(1f, Get<CanvasGroup>("Canvas/chatPanel/bubble3").alpha);
        Assert.False(Get<Button>("Canvas/startbtn").enabled);

        // After the fourth click, the start button becomes usable between 0.5 s and 1.1 s later.
        Cmd("mouse", "wait 0.5");
        Assert.False(Get<Button>("Canvas/startbtn").enabled);
        Cmd("wait 0.6");
        Assert.True(Get<Button>("Canvas/startbtn").enabled);
        Cmd("wait 0.5");
        Assert.Equal(1f, Get<Image>("Canvas/goHome").color.a);
        Assert.Equal(0.2f, Go("Canvas/chatPanel").transform.position.y, 3);
        Assert.Equal(5, Get<GameStartSceneController>("GameStartSceneController").curSlideCount);
        // Once all five slides are shown, another click leaves the count at 5.
        Cmd("mouse");
        Assert.Equal(5, Get<GameStartSceneController>("GameStartSceneController").curSlideCount);
    }
}
