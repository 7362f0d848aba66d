/*
 * When triggered, pushes the player horizontally away from the bumper with the given strength and
 * restarts any squash animation.
 */
using UnityEngine;

public class Bumper : Trigger
{
    public float strength = 18;
    protected override void OnTrigger()
    {
        Vector3 vel = GlobalHub.Instance.player.gameObject.transform.position - transform.position;
        // Flattening y before normalizing keeps the push horizontal: an offset of (3,5,4) becomes
        // (3,0,4), then (0.6,0,0.8) times 18.
        vel.y = 0;
        vel = vel.normalized * strength;
        if (GlobalHub.Instance.player.IsGrounded() && !GlobalHub.Instance.player.IsRolling())
        {
            // Only a grounded, non-rolling player also gets a small upward lift.
            vel.y = 3.6f;
        }
        GlobalHub.Instance.player.AddStoredVelocity(vel, false);
        if (GetComponentInChildren<SquishNStretch>())
        {
            GetComponentInChildren<SquishNStretch>().Reset();
        }
    }
}
