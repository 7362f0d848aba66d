/*
 * Breakable that reports itself to its VaseListener after its normal break.
 */
using UnityEngine;

public class Vase : Breakable
{
    public VaseListener vl;

    protected override void Break()
    {
        base.Break();
        vl.BreakVase(this);
    }

}
