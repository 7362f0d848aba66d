/*
 * A whack tints the pan through the parent TintChange, hides hurt and starts timerDeactivate; when
 * that runs out, the tint is deactivated and timerTurnOff runs for TintChange.duration; when that
 * ends, hurt is enabled again. The flags deactivating and restoring keep these two phases in
 * order.
 */
using UnityEngine;

public class FryingPan : Whackable {
    public int timeToDeactivate = 60 * 3;
    public GameObject hurt;

    private Timer timerDeactivate = new Timer(0);
    private Timer timerTurnOff = new Timer(0);
    private bool deactivating;
    private bool restoring;

    public void Update() {
        timerDeactivate.Update();
        timerTurnOff.Update();

        if(deactivating && !timerDeactivate.Active()) {
            deactivating = false;
            restoring = true;
            GetComponentInParent<TintChange>().Deactivate();
            timerTurnOff.Reset(GetComponentInParent<TintChange>().duration);
        }

        if(!deactivating && restoring && !timerTurnOff.Active()) {
            restoring = false;
            hurt.SetActive(true);
        }
    }

    protected override bool HandleWhack(WhackType type, GameObject source) {
        GetComponentInParent<TintChange>().Activate();
        hurt.SetActive(false);
        deactivating = true;
        // Clearing restoring means a whack during the fade-back cancels the pending restore and
        // starts the cycle over.
        restoring = false;

        timerDeactivate.Reset(timeToDeactivate);

        return true;
    }
}
