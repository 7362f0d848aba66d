/*
 * A trigger that fires on every qualifying entry and clears triggered on exit; which colliders
 * qualify depends on triggerType, and ForceDeactivate clears triggered without running the exit
 * hook.
 */
using UnityEngine;

public class ToggleTrigger : OnceTrigger
{
    public void ForceDeactivate()
    {
        triggered = false;
    }

    private void OnTriggerExit(Collider collision)
    {
        if (CanTrigger(collision))
        {
            OnTriggerExit();
            triggered = false;
        }
    }

    protected override void OnTriggerEnter(Collider collision)
    {
        if (CanTrigger(collision))
        {
            activated = true;
            triggered = true;
            OnTrigger();
        }
    }

    protected override bool CanTrigger(Collider collision)
    {
        // Unlike OnceTrigger, this check ignores activated, so the trigger can fire repeatedly. A
        // seed is broken as part of the check, on exit as well as on entry, and unlisted types
        // never qualify.
        if (triggerType.Equals(TriggerType.PLAYER))
        {
            return collision.gameObject.GetComponent<CollisionCheck>() != null;
        } else if (triggerType.Equals(TriggerType.PLAYER_CARRYING))
        {
            return GlobalHub.Instance.GetPlayer().IsCarrying() && collision.gameObject.GetComponent<CollisionCheck>() != null;
        } else if (triggerType.Equals(TriggerType.SEED))
        {
            if (collision.gameObject.GetComponent<Seed>() != null)
            {
                collision.gameObject.GetComponent<Seed>().Break();
                return true;
            } else
            {
                return false;
            }
        } else if (triggerType.Equals(TriggerType.PLANT))
        {
            return collision.gameObject.GetComponent<Plant>() != null;
        }
        return false;
    }

    protected virtual void OnTriggerExit()
    {
        triggered = false;
    }
}
