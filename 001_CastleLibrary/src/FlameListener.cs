/*
 * Watches a set of FlameHolders. The first break hands the listener's timer to GlobalHub, and a
 * wrong outcome starts a wait after which all flames respawn with a bad jingle.
 */
using UnityEngine;

public class FlameListener : Listener<FlameHolder> {

    private Timer waitTimer = new Timer(10f);
    private bool notified = false;

    public void Update() {
        base.Update();
        waitTimer.Update();
        if(waitTimer.JustDeactivated()) {
            foreach(FlameHolder fh in lst)
                fh.Reset();
            StockSFX.Instance.jingleBad.Play();
            notified = false;
        }
    }

    protected override void Wrong() {
        bool tWait = timer && !timer.GetTimer().Active();
        // Fires when four flames are down, or when any flame is down and the timer object exists
        // but has stopped.
        if(FlameHolder.CURRENT_NUM >= 4 || (FlameHolder.CURRENT_NUM > 0 & tWait)) {
            waitTimer.Reset();
            FlameHolder.CURRENT_NUM = 0;
        }
    }

    public void Notify() {
        if(notified) return;
        notified = true;
        GlobalHub.Instance.SetTimerObj(timer);
    }
}
