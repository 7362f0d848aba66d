using UnityEngine;
using Xunit;

/// <summary>
/// The Timer rules that nearly every job rests on: new timers are finished, ticks count up, end
/// once, and follow game time; and the dialog text box's wait after its text.
/// </summary>
public class TimerTests
{
    [Fact]
    public void JustDeactivatedOnTheCrossingUpdateOnly()
    {
        Time.timeScale = 1;
        Timer timer = new Timer(2);

        // A new timer is finished and does not cross on its first updates.
        Assert.False(timer.Active());
        Assert.Equal(1, timer.GetPercent());
        timer.Update();
        Assert.False(timer.JustDeactivated());

        timer.Reset();
        Assert.True(timer.Active());
        timer.Update();
        Assert.False(timer.JustDeactivated());
        timer.Update();
        Assert.False(timer.Active());
        Assert.True(timer.JustDeactivated());
        timer.Update();
        Assert.False(timer.JustDeactivated());

        // Ending at once is not a crossing; ending on warp also drops a pending one.
        timer.Reset();
        timer.End();
        Assert.False(timer.Active());
        Assert.False(timer.JustDeactivated());
        timer.Reset(1);
        timer.Update();
        timer.EndAndDeactivate();
        Assert.False(timer.JustDeactivated());
    }

    [Fact]
    public void GameTimeFreezesWhilePausedButMenusTick()
    {
        Timer game = new Timer(10);
        Timer menu = new Timer(10);
        game.Reset();
        menu.Reset();
        try
        {
            Time.timeScale = 0;
            game.Update();
            menu.UpdateFixed();
            Assert.Equal(0, game.GetCounter());
            Assert.Equal(1, menu.GetCounter());

            // Hitlag slows game time; a multiplier speeds a single timer.
            Time.timeScale = 0.05f;
            game.Update(2);
            Assert.Equal(0.1f, game.GetCounter(), 4);
        }
        finally
        {
            Time.timeScale = 1;
        }
    }

    [Fact]
    public void PercentKeepsCountingPastMax()
    {
        Timer timer = new Timer(4);
        timer.Reset();
        for (int i = 0; i < 6; i++)
        {
            timer.Update();
        }
        Assert.Equal(1.5f, timer.GetPercent(), 4);
        Assert.Equal(1, new Timer(0).GetPercent());

        // EndAfter shows the end state on the next update and still crosses max.
        timer.EndAfter(1);
        timer.Update();
        Assert.Equal(1, timer.GetPercent(), 4);
        Assert.True(timer.JustDeactivated());
    }

    [Fact]
    public void TextboxFinishesSixtyTicksAfterItsTextEnds()
    {
        Time.timeScale = 1;
        Textbox box = new Textbox("HELLO", true);

        // The text ends on the first update, which is also the end wait's first tick: after 59
        // updates it still waits.
        for (int i = 0; i < 59; i++)
        {
            box.Update();
        }
        Assert.False(box.Finished());

        // The 60th update ends the 60-tick wait.
        box.Update();
        Assert.True(box.Finished(), "not finished after 60 updates");
    }
}
