/*
 * Activates the linked Activation when triggered, unless it is already active, and then destroys
 * this trigger's object either way.
 */
using UnityEngine;

public class ActivationTrigger : Trigger
{
    public Activation activation;

    protected override void OnTrigger()
    {
        if (!activation.IsActivated())
        {
            activation.Activate();
        }
        Destroy(gameObject);
    }
}
