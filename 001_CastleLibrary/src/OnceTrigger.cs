/*
 * Fires OnTrigger a single time, on the first entry by an object carrying CollisionCheck;
 * Activated reports whether that has happened.
 */
using UnityEngine;

public class OnceTrigger : Trigger
{
    protected bool activated = false;

    protected virtual void OnTriggerEnter(Collider collision)
    {
        if (CanTrigger(collision))
        {
            activated = true;
            OnTrigger();
        }
    }

    protected override bool CanTrigger(Collider collision)
    {
        return collision.gameObject.GetComponent<CollisionCheck>() != null && !activated;
    }

    public bool Activated()
    {
        return activated;
    }
}
