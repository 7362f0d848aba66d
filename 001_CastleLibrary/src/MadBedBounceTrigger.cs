/*
 * Bounces only while the bed is closed, and each bounce alerts the bed.
 */
using UnityEngine;
public class MadBedBounceTrigger : BounceTrigger
{
    public MadBed madBed;
    
    public override void Bounce()
    {
        if (madBed.Opened())
        {
            return;
        }
        base.Bounce();
        madBed.Alert();
    }
}
