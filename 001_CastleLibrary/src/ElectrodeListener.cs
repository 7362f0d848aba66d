/*
 * Watches every Electrode in the scene. When four are active and none of the active ones counted
 * is wrong, it plays the success cutscene, ends any linked timer and removes itself. An active
 * wrong electrode starts a 30-tick delay; when the delay ends, all electrodes are deactivated and
 * a bad jingle plays.
 */
using UnityEngine;

public class ElectrodeListener : Listener<Electrode>
{
    Timer turnOffTimer = new Timer(30);
    bool turnOff;

    protected new void Update()
    {
        turnOffTimer.Update();

        int active = 0;
        foreach(Electrode e in lst)
        {
            if (e.IsActivated())
            {
                active++;
                if (!e.Correct())
                {
                    Wrong();
                    break;
                }
            }
        }

        if (active == 4)
        {
            GlobalHub.Instance.SetCutscene(successCutscene);
            if(timer)
                GlobalHub.Instance.EndTimer();
            Destroy(this.gameObject);
        }

        if (turnOff && !turnOffTimer.Active())
        {
            turnOff = false;
            foreach (Electrode e in lst)
            {
                e.Deactivate();
            }
            StockSFX.Instance.jingleBad.Play();
        }
    }

    protected override void Wrong()
    {
        // Repeated wrong results during the delay do not restart it.
        if (turnOff) return;

        turnOff = true;
        turnOffTimer.Reset();
    }
}
