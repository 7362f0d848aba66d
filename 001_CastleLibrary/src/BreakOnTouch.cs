/*
 * Platform that never moves and, once touched, destroys itself when breakTimer runs out, first
 * unparenting any Player riding on it.
 */
using UnityEngine;
public class BreakOnTouch : Moving
{
    private Timer breakTimer = new Timer(30);
    bool broken = false;
    new void Update()
    {
        base.Update();
        breakTimer.Update();
        if (broken && !breakTimer.Active())
        {
            if (GetComponentInChildren<Player>())
            {
                // The player is detached first so it is not destroyed along with the platform's
                // children.
                GetComponentInChildren<Player>().gameObject.transform.SetParent(null);
            }
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Empty on purpose, so no movement is computed for this platform.
    /// </summary>
    protected override void UpdateChangeInPosition()
    {

    }
    public override void Touch()
    {
        // Each touch restarts the countdown.
        breakTimer.Reset();
        broken = true;
    }
}
