/*
 * A whackable switch that drives a shared tilt for a list of RotateDebug objects. The current pose
 * is static, so every RotateSwitch sees the same value, and it lasts across scene loads until
 * Reset. Each accepted whack also activates the RotateDecelerate and plays the cutscene for the
 * new pose.
 */
using UnityEngine;
using System.Collections.Generic;

public class RotateSwitch : Whackable
{
    public List<RotateDebug> toRotates;
    public RotateDebug.Rotation rotation;

    private static RotateDebug.Rotation currentRotation = RotateDebug.Rotation.MIDDLE;

    public Cutscene cutsceneLeft;
    public Cutscene cutsceneMiddle;
    public Cutscene cutsceneRight;

    public RotateDecelerate rd;

    //For some reason, we conserve GFX active state between scene loads
    //so this doesn't stay when you die
    //so manually reset
    public void Reset()
    {
        currentRotation = RotateDebug.Rotation.MIDDLE;
    }

    protected override bool HandleWhack(WhackType type, GameObject source)
    {
        // A switch that matches the current pose does nothing. Otherwise the pose moves from
        // MIDDLE to this switch's side, or from either side back to MIDDLE. Example: at LEFT,
        // whacking the RIGHT switch gives MIDDLE, and a second whack gives RIGHT.
        if(currentRotation == rotation)
        {
            return false;
        }

        if (currentRotation == RotateDebug.Rotation.MIDDLE)
        {
            currentRotation = rotation;
        }
        else
        {
            currentRotation = RotateDebug.Rotation.MIDDLE;
        }
        
        rd.Activate();

        foreach (RotateDebug rd in toRotates)
        {
            rd.SetRotation(currentRotation);
        }

        Cutscene c;

        if(currentRotation == RotateDebug.Rotation.LEFT)
        {
            c = cutsceneLeft;
        }
        else if (currentRotation == RotateDebug.Rotation.RIGHT)
        {
            c = cutsceneRight;
        }
        else
        {
            c = cutsceneMiddle;
        }
        
        GlobalHub.Instance.SetCutscene(c);
        return true;
    }
}
