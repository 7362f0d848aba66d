/*
 * Cutscene event that activates or deactivates the given Activation, as chosen by the activate
 * flag.
 */
using UnityEngine;

public class CutsceneActivationEvent : Event
{
    public bool activate = true;
    public Activation activation;

    protected override void Activate()
    {
        if (activate)
            activation.Activate();
        else
            activation.Deactivate();
    }
}
