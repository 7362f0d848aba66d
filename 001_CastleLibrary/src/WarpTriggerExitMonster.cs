/*
 * Resets each listed RotateDebug and RotateSwitch, then warps through the base trigger.
 */
using UnityEngine;

public class WarpTriggerExitMonster : WarpTrigger
{
    public RotateDebug[] rotates;
    public RotateSwitch[] switches;

    protected override void Warp()
    {
        foreach (RotateDebug rot in rotates) rot.Reset();
        foreach (RotateSwitch sw in switches) sw.Reset();
        base.Warp();
    }
}
