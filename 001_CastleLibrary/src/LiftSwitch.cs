using UnityEngine;

public class LiftSwitch : Switch
{
    //Switch which begins the lift's path.

    public OnPathTouchActivate lift;

    protected override void OnTrigger()
    {
        // Starts the lift only on the first press until the switch is deactivated.
        lift.Activate();
    }
}
