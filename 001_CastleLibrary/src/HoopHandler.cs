/*
 * Timed hoop course: each AbyssHoopTrigger reports its first pass to HoopHandler.HoopActivate,
 * which counts passes, starts the timer on the first counted pass and plays finishCutscene once
 * every hoop is passed. If the timer runs out first, Update resets the count and every hoop,
 * clearing their passed state and tint. Once the saved flag is on, passes no longer count or tint.
 */
using System.Collections.Generic;
using UnityEngine;

public class AbyssHoopTrigger : Trigger {
    public HoopHandler handler;

    private bool passed;

    protected override void OnTrigger() {
        // passed makes each hoop count once per attempt, until Deactivate clears it.
        if(passed)
            return;

        Activate();
    }

    public void Deactivate() {
        passed = false;
        GetComponentInParent<TintChange>().Deactivate();
    }

    private void Activate() {
        passed = true;
        if(handler.HoopActivate()) {
            GetComponentInParent<TintChange>().Activate();
        }
    }
}

public class HoopHandler : MonoBehaviour {
    public List<AbyssHoopTrigger> hoops;
    public Cutscene finishCutscene;
    public TimerObj timer;

    public string flag = "ABYSS_HOOP_SUCCESS";

    private int hoopsPassed;

    private bool started;
    private bool finished;

    protected void Update() {
        if(finished)
            return;

        if(timer && started && !timer.GetTimer().Active()) {
            StockSFX.Instance.jingleBad.Play();
            hoopsPassed = 0;
            foreach(AbyssHoopTrigger t in hoops) {
                t.Deactivate();
            }

            started = false;
        }
    }

    public bool HoopActivate() {
        if(GlobalHub.Instance.GetSave().GetFlag(flag).On())
            return false;

        StockSFX.Instance.jingleGoodShort.Play();

        hoopsPassed++;

        // E.g. with 5 hoops the fifth pass ends the course, stops the timer and sets finished, so
        // Update stops checking for timeouts.
        if(hoopsPassed >= hoops.Count) {
            GlobalHub.Instance.SetCutscene(finishCutscene);
            finished = true;
            GlobalHub.Instance.EndTimer();
        } else if(timer && !started && !finished) {
            GlobalHub.Instance.SetTimerObj(timer);
            started = true;
        }

        return true;
    }
}
