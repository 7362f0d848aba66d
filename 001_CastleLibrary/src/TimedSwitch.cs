/*
 * Starts a countdown when pressed. Reaching trig before the timer ends stops the timer, sets the
 * switch's flag and plays a good jingle, while running out plays the end cutscene and pops the
 * switch back up.
 */
using UnityEngine;

public class TimedSwitch : Switch
{
    public TimerObj timer;
    public Cutscene startCutscene;
    public Cutscene endCutscene;
    public Trigger trig;
    bool finished;

    protected override void LoadStateB()
    {
        base.LoadStateB();
        // A switch loaded as pressed counts as done, so no countdown runs.
        finished = true;
    }

    private void Update()
    {
        base.Update();
        if (!finished && activated)
        {
            if (!timer.GetTimer().Active())
            {
                GlobalHub.Instance.SetCutscene(endCutscene);
                // Deactivate lets the switch be pressed again for another attempt.
                Deactivate();
                if (trig)
                {
                    StockSFX.Instance.jingleBad.Play();
                }
            }
            else if (trig && trig.IsTriggered())
            {
                GlobalHub.Instance.EndTimer();
                finished = true;

                GlobalHub.Instance.GetSave().SetFlag(flag, true);
                StockSFX.Instance.jingleGood.Play();
            }
        }
    }

    protected override void OnTrigger()
    {
        GlobalHub.Instance.SetTimerObj(timer);
        GlobalHub.Instance.SetCutscene(startCutscene);
        if (trig)
        {
            trig.Deactivate();
        }
    }
}
