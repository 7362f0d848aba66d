/*
 * A Moving object whose offset is never set, so it stays at its starting position.
 */
using UnityEngine;

public class MovingDummy : Moving
{
    protected override void UpdateChangeInPosition()
    {
        return;
    }
}
