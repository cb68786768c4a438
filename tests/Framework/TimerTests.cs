/*
 * Checks TimeHelper tickers as time passes with Host.Run and Host.Frames after Host.StartToMenu.
 * AddTicker takes an interval in seconds, a count where 0 means no limit, a flag and a handler.
 * The tests count handler calls and read MapCount for the tickers left.
 */
using GameCore;
using UnityEngine;
using Xunit;

/// <summary>
/// TimeHelper tickers, ticked by the game's BehaviourHelper.
/// </summary>
public class TimerTests
{
    [Fact]
    public void ATickerFiresItsCountThenIsDropped()
    {
        Host.Fresh();
        Host.StartToMenu();
        Host.Run(3);
        int fired = 0, other = 0;
        TimeHelper.Instance.AddTicker(1, 3, true, () => fired++);
        Ticker removed = TimeHelper.Instance.AddTicker(1, 5, false, () => other++);
        // A ticker without a handler counts down too, and the others still fire.
        TimeHelper.Instance.AddTicker(1, 1, true, null);
        Host.Frames(1);
        // The ticker added with true has fired within one frame; the false one fires only at 1 s,
        // as the next check shows.
        Assert.Equal(1, fired);
        Host.Run(1.5f);
        Assert.Equal((2, 1), (fired, other));
        TimeHelper.Instance.RemoveTicker(removed);
        Host.Run(2);
        // fired stops at its count of 3, and the removed ticker stays at 1. MapCount 0 shows the
        // spent tickers, the null-handler one included, were dropped.
        Assert.Equal((3, 1, 0), (fired, other, TimeHelper.Instance.MapCount()));
    }

    [Fact]
    public void CountZeroFiresOnAndOnAndAStopPauseIsNotCounted()
    {
        Host.Fresh();
        Host.StartToMenu();
        int fired = 0;
        TimeHelper.Instance.AddTicker(1, 0, false, () => fired++);
        Host.Run(2.5f);
        Assert.Equal(2, fired);
        TimeHelper.Instance.Stop = true;
        Host.Run(5);
        TimeHelper.Instance.Stop = false;
        Host.Run(0.3f);
        // The paused 5 s are not counted: 2.8 s of counted time still gives 2, 3.2 s gives 3, and
        // 10 s more add 10.
        Assert.Equal(2, fired);
        Host.Run(0.4f);
        Assert.Equal(3, fired);
        Host.Run(10);
        Assert.Equal(13, fired);
    }

    [Fact]
    public void ResetTimeRestartsTheCountdownAndClearTickerKeepsContinuedOnes()
    {
        Host.Fresh();
        Host.StartToMenu();
        int fired = 0;
        Ticker ticker = TimeHelper.Instance.AddTicker(1, 0, false, () => fired++);
        Host.Run(0.8f);
        TimeHelper.Instance.ResetTime(ticker);
        Host.Run(0.8f);
        // Since the reset only 0.8 s has passed, short of the 1 s interval that 1.6 s would have
        // crossed without it.
        Assert.Equal(0, fired);
        Host.Run(0.4f);
        Assert.Equal(1, fired);
        TimeHelper.Instance.AddTicker(1, 0, false, () => fired++, true);
        TimeHelper.Instance.ClearTicker();
        Host.Run(3.1f);
        // ClearTicker dropped the first ticker but kept the one added with a final true, which
        // fires three times in 3.1 s.
        Assert.Equal((4, 1), (fired, TimeHelper.Instance.MapCount()));
    }
}
