/*
 * Raises in steps taken from raises. Each Activate moves the start up by the previous step and
 * targets the start plus the current step.
 */
using System.Collections.Generic;
using UnityEngine;
public class RaiseMultiple : Raise
{
    public List<Vector3> raises;
    private int raiseIndex = 0;
    public override void Activate()
    {
        // With steps (0,1,0) and (0,2,0), the first activation goes to start+1, and the second
        // goes from start+1 to start+3.
        HandleActivate();
        raise = raises[raiseIndex];
        if (raiseIndex > 0)
        {
            positionStart += raises[raiseIndex - 1];
        }
        positionRaised = positionStart + raise;
        raiseIndex++;
    }
}
