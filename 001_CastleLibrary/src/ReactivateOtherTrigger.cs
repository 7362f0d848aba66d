/*
 * When triggered, calls Deactivate on the referenced Trigger.
 */
using UnityEngine;

public class ReactivateOtherTrigger : Trigger
{
    public Trigger reactivate;
    protected override void OnTrigger()
    {
        reactivate.Deactivate();
    }
}
