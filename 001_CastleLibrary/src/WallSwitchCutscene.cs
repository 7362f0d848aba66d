/*
 * A wall switch that toggles on every whack and plays cutsceneOn or cutsceneOff. Either way it
 * pushes in while the depress timer runs and slides back out when the timer ends, so it always
 * returns to rest.
 */
using UnityEngine;

public class WallSwitchCutscene : WallSwitchGeneric
{
    public Cutscene cutsceneOn;
    public Cutscene cutsceneOff;
    private Timer depressTimer = new Timer(30f);

    protected override bool HandleWhack(WhackType type, GameObject source)
    {
        if (activated)
        {
            this.Deactivate();
        }
        else
        {
            this.Activate();
        }
        return true;
    }

    public void Update()
    {
        depressTimer.Update();
        // Unity calls this Update rather than the base one, so targetPosition is followed only
        // while the timer runs.
        transform.localPosition = Vector3.Lerp(transform.localPosition, depressTimer.Active() ? targetPosition : basePosition, 5f * Time.deltaTime);
    }

    // Switch activated
    //  - Depress
    //  - Unlock
    //  - Play blocked paths
    protected override void Activate()
    {
        base.Activate();
        GlobalHub.Instance.SetCutscene(cutsceneOn);
        depressTimer.Reset();
        targetPosition = basePosition + depression;
    }

    public override void Deactivate() {
        base.Deactivate();
        GlobalHub.Instance.SetCutscene(cutsceneOff);
        depressTimer.Reset();
        // Deactivating also sets the pushed-in target, which overrides the base reset, so the
        // switch presses in for either toggle.
        targetPosition = basePosition + depression;
    }
}
