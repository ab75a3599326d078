/*
 * Runs each countdown with maxTime 2 and the clock started. The first 0.5 s step puts every later
 * one-second check in the middle of a second rather than on a boundary.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TimerTests
{
    public TimerTests()
    {
        EngineHost.Reset();
    }

    [Fact]
    public void DisplayTimerCountsDownToZeroThenBlanks()
    {
        Text pad = Play.Make<Text>("clock");
        var timer = pad.gameObject.AddComponent<DisplayTimer>();
        timer.maxTime = 2;
        timer.isClockStart = true;
        Play.Step(0.5f);
        // The display counts down each whole second to 0:00, then blanks and stops its own clock.
        foreach (string shown in new[] { "0:02", "0:01", "0:00", "" })
        {
            Play.Step(1);
            Assert.Equal(shown, pad.text);
        }
        Assert.False(timer.isClockStart);
    }

    [Fact]
    public void OutTimerEndsOnFreeCountingEachTick()
    {
        var timer = Play.Make<OutTimer>("shopClock");
        timer.maxTime = 2;
        timer.isClockStart = true;
        // shopAdCoolSec is static, so it is zeroed here. Two seconds after FREE shows, it must
        // read 4.
        MainGame.shopAdCoolSec = 0;
        Play.Step(0.5f);
        foreach (string shown in new[] { "0:02", "0:01", "0:00", "FREE" })
        {
            Play.Step(1);
            Assert.Equal(shown, timer.timePad);
        }
        Play.Step(2);
        Assert.Equal(4, MainGame.shopAdCoolSec);
    }
}
