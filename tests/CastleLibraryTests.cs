/*
 * Checks CastleLibrary's shared helpers against fixed inputs: the transition curves and their
 * clamping, the ease-in-and-out curve, slope ranges, sign, dead zones and picking a random list
 * element. Each test calls the static methods directly. Float results are compared to four decimal
 * places. The empty-list test reads the log lines Debug collects and looks only at those added
 * after its own call.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The shared rules in CastleLibrary that movement, menus and cameras rest on.
/// </summary>
public class CastleLibraryTests
{
    [Fact]
    public void TransitionCurvesAndClamp()
    {
        Assert.Equal(0.5f, CastleLibrary.GetTransition(0.25f, CastleLibrary.ZoomType.SLOWDOWN), 4);
        // SPEEDUP at 0.5 is expected to give 0.5 raised to 2.5, about 0.177, so that curve starts
        // slowly.
        Assert.Equal(Mathf.Pow(0.5f, 2.5f), CastleLibrary.GetTransition(0.5f, CastleLibrary.ZoomType.SPEEDUP), 4);
        // EASE at 0.25 is expected to give 0.125, the same value EaseInAndOut gives for 0.25
        // below.
        Assert.Equal(0.125f, CastleLibrary.GetTransition(0.25f, CastleLibrary.ZoomType.EASE), 4);
        Assert.Equal(0.3f, CastleLibrary.GetTransition(0.3f, CastleLibrary.ZoomType.STEADY), 4);
        // Inputs outside 0..1 are expected to be clamped: 1.7 gives 1 and -2 gives 0.
        Assert.Equal(1f, CastleLibrary.GetTransition(1.7f, CastleLibrary.ZoomType.STEADY));
        Assert.Equal(0f, CastleLibrary.GetTransition(-2f, CastleLibrary.ZoomType.STEADY));
    }

    [Fact]
    public void EaseInAndOutHalves()
    {
        // The curve is expected to be symmetric about the midpoint: 0.25 gives 0.125 and 0.75
        // gives 0.875, which sum to 1.
        Assert.Equal(0.125f, CastleLibrary.EaseInAndOut(0.25f), 4);
        Assert.Equal(0.5f, CastleLibrary.EaseInAndOut(0.5f), 4);
        Assert.Equal(0.875f, CastleLibrary.EaseInAndOut(0.75f), 4);
        Assert.Equal(1f, CastleLibrary.EaseInAndOut(1f), 4);
    }

    [Fact]
    public void SlopeEndsAreInclusiveThenExclusive()
    {
        // Flat ground is 0 and a wall is 1: the minimum is inclusive, the maximum exclusive.
        Vector3 slope45 = new Vector3(0, 1, 1).normalized;
        Assert.True(CastleLibrary.IsBetweenGivenSlopes(Vector3.up, 0, 0.5f));
        Assert.False(CastleLibrary.IsBetweenGivenSlopes(Vector3.up, 0.01f, 0.5f));
        // A 45-degree normal, about (0, 0.707, 0.707), is expected to count as slope 0.5, so it
        // falls inside 0.45..0.55 but not inside 0..0.45.
        Assert.True(CastleLibrary.IsBetweenGivenSlopes(slope45, 0.45f, 0.55f));
        Assert.False(CastleLibrary.IsBetweenGivenSlopes(slope45, 0, 0.45f));
        Assert.False(CastleLibrary.IsBetweenGivenSlopes(Vector3.forward, 0.5f, 1));
        Assert.True(CastleLibrary.IsBetweenGivenSlopes(Vector3.forward, 1, 2));
    }

    [Fact]
    public void SignOfZeroAndDeadZones()
    {
        // Zero is expected to give 0, not 1.
        Assert.Equal(0, CastleLibrary.Sign(0));
        Assert.Equal(-1, CastleLibrary.Sign(-0.01f));
        Assert.Equal(1, CastleLibrary.Sign(3));
        // An input of 0.1 on both axes is expected to stay inside the dead zone, while 0.11 on one
        // axis alone exceeds it.
        Assert.False(CastleLibrary.DoesInputExceedDeadZones(new Vector2(0.1f, -0.1f)));
        Assert.True(CastleLibrary.DoesInputExceedDeadZones(new Vector2(0, -0.11f)));
    }

    [Fact]
    public void RandomElementOfEmptyListLogsAnError()
    {
        // The count is taken first so that only lines logged by this call are searched.
        int before = Debug.lines.Count;
        Assert.Null(CastleLibrary.GetRandomElementFromList(new List<string>()));
        Assert.Contains(Debug.lines.GetRange(before, Debug.lines.Count - before), l => l.StartsWith("Error: GetRandomElementFromList got illegal index 0"));
        // A one-element list is expected to return its only element.
        Assert.Equal("only", CastleLibrary.GetRandomElementFromList(new List<string> { "only" }));
    }
}
