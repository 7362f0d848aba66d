using System.Collections.Generic;
using UnityEngine;

public class AbyssHoopTrigger : Trigger {
    public HoopHandler handler;

    /// <summary>
    /// Set once the hoop is passed, so re-entering it doesn't count again until Deactivate.
    /// </summary>
    private bool triggered2;

    protected override void OnTrigger() {
        if(triggered2)
            return;

        Activate();
    }

    public void Deactivate() {
        triggered2 = false;
        GetComponentInParent<TintChange>().Deactivate();
    }

    private void Activate() {
        triggered2 = true;
        // Tint only if the handler counted the hoop; it refuses once the success flag is saved.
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

    private int COUNT;

    private bool started;
    private bool finished;

    protected void Update() {
        if(finished)
            return;

        // Timer ran out mid-run: reset the count and every hoop so the run starts over.
        if(timer && started && !timer.GetTimer().Active()) {
            StockSFX.Instance.jingleBad.Play();
            COUNT = 0;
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

        COUNT++;

        // Passing as many hoops as the list holds finishes the run and stops the timer.
        if(COUNT >= hoops.Count) {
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
