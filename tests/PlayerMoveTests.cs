using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The player's movement through the game scene: bounce pads and breaking platforms, jumps and the
/// high jump, sitting and sleeping, hovering and diving.
/// </summary>
public class PlayerMoveTests
{
    // Runs frames of one input line, returning the highest the player got.
    static float Peak(Player player, string line, int frames)
    {
        float top = player.transform.position.y;
        for (int i = 0; i < frames; i++)
        {
            Engine.Frames(line);
            top = Math.Max(top, player.transform.position.y);
        }
        return top;
    }

    // Idles until the player stands again (at least one frame, at most a few seconds).
    static void Land(Player player)
    {
        Engine.Frames("");
        for (int i = 0; i < 300 && !player.IsGrounded(); i++)
        {
            Engine.Frames("");
        }
        Assert.True(player.IsGrounded());
    }

    [Fact]
    public void BouncePadLaunchesAndABreakingPlatformFalls()
    {
        Player player = Engine.StartEmptySave();
        float floor = player.transform.position.y;

        // A pad 2 ahead: running into it launches the player with a boing.
        Engine.Box("Pad", player, new Vector3(0, 0.5f, 2), new Vector3(1, 1, 1), true, typeof(BounceTrigger));
        float top = Peak(player, "Move=0,1", 40);
        Assert.True(top - floor > 5, "rose " + (top - floor));
        Assert.True(StockSFX.Instance.boing.isPlaying);
        Land(player);

        // A platform raised 2 above the floor; the player lands on it and it breaks 30 ticks later.
        Engine.Frames("x30");
        player.transform.position += new Vector3(0, 3, 0);
        GameObject plat = Engine.Box("Platform", player, new Vector3(0, -1.5f, 0), new Vector3(2, 1, 2), false, typeof(BreakOnTouch));
        Land(player);
        Assert.Same(plat.transform, player.transform.parent);
        Engine.Frames("x25");
        Assert.True(plat);
        Engine.Frames("x10");
        Assert.False(plat);
        Assert.Null(player.transform.parent);
        Land(player);
        Assert.Equal(floor, player.transform.position.y, 1);
        Engine.NoExceptions();
    }

    [Fact]
    public void ASecondJumpInRhythmIsHigher()
    {
        Player player = Engine.StartEmptySave();
        float floor = player.transform.position.y;

        // A plain jump, then another just after landing: a high jump with a somersault.
        float first = Peak(player, "x3 Jump", 1);
        Assert.Equal("JumpStart", Engine.Anim(player).CurrentState);
        first = Math.Max(first, Peak(player, "", 20)) - floor;
        Land(player);
        Engine.Frames("");
        float second = Peak(player, "x3 Jump", 1);
        Assert.Equal("JumpSomersault", Engine.Anim(player).CurrentState);
        second = Math.Max(second, Peak(player, "", 60)) - floor;
        Assert.True(second > first * 3, first + " then " + second);
        Engine.NoExceptions();
    }

    [Fact]
    public void HoldingRollStillSitsThenSleepsOntoASleepTrigger()
    {
        Player player = Engine.StartEmptySave();

        // A sleep trigger around the player, off for now, plays its cutscene (which sets a flag).
        Cutscene dream = Engine.MakeCutscene("Dream", null, t => Engine.FlagEvent(t, "DREAMT"));
        GameObject zone = Engine.Box("SleepZone", player, new Vector3(0, 0.5f, 0), new Vector3(2, 2, 2), true);
        zone.SetActive(false);
        CutsceneTrigger trigger = zone.AddComponent<CutsceneTrigger>();
        trigger.triggerType = Trigger.TriggerType.PLAYER_SLEEP;
        trigger.cutscene = dream;
        trigger.cutscenesRandom = new List<Cutscene>();

        // Holding Roll still sits; the trigger coming on around a player still awake only logs that
        // entering is no way to set it off.
        Engine.Frames("x60 Roll");
        Assert.Equal("Sit", Engine.Anim(player).CurrentState);
        zone.SetActive(true);
        Engine.Frames("x5 Roll");
        Assert.Contains("Error: Trigger type PLAYER_SLEEP not found!", Debug.lines);
        zone.SetActive(false);

        // Past 300 ticks of sitting the player sleeps, and a sleep trigger there fires.
        Engine.Frames("x250 Roll");
        Assert.Equal("Sleep", Engine.Anim(player).CurrentState);
        Assert.False(GlobalHub.Instance.GetSave().GetFlag("DREAMT").On());
        zone.SetActive(true);
        Engine.Frames("Roll");
        Assert.Same(dream, GlobalHub.Instance.GetCutscene());
        Engine.Frames("x30 Roll");
        Assert.True(GlobalHub.Instance.GetSave().GetFlag("DREAMT").On());
        Engine.NoExceptions();
    }

    [Fact]
    public void JumpAgainAtThePeakHoversWithTheSkill()
    {
        Player player = Engine.StartWithSave(s => s.SetFlag("SKILL_HOVER", true));

        // Jump, wait for the peak, then Jump again and hold.
        Engine.Frames("x3 Jump");
        for (int i = 0; i < 60 && player.GetVelocity().y > 0; i++)
        {
            Engine.Frames("");
        }
        float peak = player.transform.position.y;
        Engine.Frames("x40 Jump");
        Assert.True(player.IsFlying());
        Assert.Equal("FlyUpWeakLoop", Engine.Anim(player).CurrentState);
        // A plain fall from the peak lands in about 20 frames; held, the weak flap keeps it up.
        Assert.True(player.transform.position.y >= peak, "fell " + (peak - player.transform.position.y));
        Engine.NoExceptions();
    }

    [Fact]
    public void AHeldAirAttackDivesThenBounces()
    {
        Player player = Engine.StartWithSave(s => { s.SetFlag("SKILL_ATTACK", true); s.SetFlag("SKILL_DIVE", true); });
        float floor = player.transform.position.y;

        // Attack in the air and keep holding: a dive, then a bounce with a boing on landing.
        Engine.Frames("x3 Jump", "x5", "x12 Action");
        Assert.Equal("DiveStart", Engine.Anim(player).CurrentState);
        Land(player);
        float top = Peak(player, "", 30) - floor;
        Assert.True(top > 2, "bounced " + top);
        Assert.True(player.boingSFX.isPlaying);
        Engine.NoExceptions();
    }
}
