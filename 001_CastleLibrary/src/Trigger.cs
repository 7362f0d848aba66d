/*
 * Base for trigger volumes. A collider that enters is checked against triggerType, and on a match,
 * or on ManualTrigger, triggered is set and the subclass hook OnTrigger runs. triggered stays set
 * until Deactivate, but each new matching entry fires OnTrigger again.
 */
using UnityEngine;

public class Trigger : MonoBehaviour 
{
    public enum TriggerType { 
        PLAYER,
        PLANT, 
        PLAYER_SLEEP,
        SEED,
        PLAYER_CARRYING,
        PLAYER_HANG_GLIDER
    };

    protected bool triggered;
    public TriggerType triggerType;

    public void ManualTrigger()
    {
        TriggerActivate();
    }

    private void OnTriggerEnter(Collider collision)
    {
        if(CanTrigger(collision))
        {
            TriggerActivate();
        }
    }

    private void TriggerActivate()
    {
        triggered = true;
        OnTrigger();
    }

    protected virtual bool CanTrigger(Collider collision)
    {
        // The player is recognised by having a CollisionCheck component.
        if (triggerType.Equals(TriggerType.PLAYER))
        {
            return collision.gameObject.GetComponent<CollisionCheck>() != null;
        }
        if(triggerType.Equals(TriggerType.PLAYER_CARRYING))
        {
            return (GlobalHub.Instance.GetPlayer().IsCarrying() && collision.gameObject.GetComponent<CollisionCheck>() != null);
        }
        if (triggerType.Equals(TriggerType.SEED))
        {
            
            // A matching seed is broken as a side effect of the check itself.
            if(collision.gameObject.GetComponent<Seed>() != null)
            {
                collision.gameObject.GetComponent<Seed>().Break();
                return true;
            }
            return false;
        }
        if (triggerType.Equals(TriggerType.PLANT))
        {
            return collision.gameObject.GetComponent<Plant>() != null;
        }
        
        if (triggerType.Equals(TriggerType.PLAYER_HANG_GLIDER))
        {
            return (GlobalHub.Instance.GetPlayer().IsCarryingParaglider() && collision.gameObject.GetComponent<CollisionCheck>() != null);
        }
        // Reached for PLAYER_SLEEP, which has no case here, so such triggers never fire on entry
        // unless a subclass overrides CanTrigger.
        Debug.LogError("Trigger type " + triggerType + " not found!");
        return false;
    }

    protected virtual void OnTrigger() { }

    // Untrigger
    public void Deactivate()
    {
        triggered = false;
    }

    public bool IsTriggered()
    {
        return triggered;
    }
}
