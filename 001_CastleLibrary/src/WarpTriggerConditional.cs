/*
 * Warp trigger that uses area2 and destination2 instead of the defaults while the named save flag
 * is on.
 */
using UnityEngine;

public class WarpTriggerConditional : WarpTrigger
{
    public string flag;
    public Area area2;
    public Destination destination2;
    
    protected override Area GetArea()
    {
        return GlobalHub.Instance.GetSave().GetFlag(flag).On() ? area2 : area;
    }

    protected override Destination GetDestination()
    {
        return GlobalHub.Instance.GetSave().GetFlag(flag).On() ? destination2 : destination;
    }
}
