using UnityEngine;
public class RecoveryPoint : ToggleTrigger
{
    //This used to do "stuff" but they're somewhat obsolete now that we do a normal transistion back from death
    //However, we will keep them in just in case I want to change something later

    protected override void OnTrigger()
    {
    }

    protected override void OnTriggerExit()
    {
    }
}
