/*
 * Starts a cutscene when its trigger fires, picking randomly from cutscenesRandom when that list
 * has entries, then sets setFlag; activeFlag and inactiveFlag decide whether it may fire.
 */
using System.Collections.Generic;
using UnityEngine;

public class CutsceneTrigger : Trigger
{
    public Cutscene cutscene;
    public string activeFlag = "";
    public string inactiveFlag = "";
    public string setFlag = "";
    public List<Cutscene> cutscenesRandom;

    public bool stayActive;
    public bool doNotTriggerIfCutsceneActive;

    protected override void OnTrigger()
    {
        // Clearing triggered lets it fire again, and this happens even when the cutscene check
        // below returns early.
        if (stayActive)
        {
            triggered = false;
        }

        if (GlobalHub.Instance.InterruptCutsceneActive() && doNotTriggerIfCutsceneActive)
        {
            return;
        }

        if (cutscenesRandom.Count > 0)
        {
            GlobalHub.Instance.SetCutscene(CastleLibrary.GetRandomElementFromList(cutscenesRandom));
        }
        else
        {
            GlobalHub.Instance.SetCutscene(cutscene);
        }
        GlobalHub.Instance.save.SetFlag(setFlag, true);
    }

    protected override bool CanTrigger(Collider collision)
    {
        // A flag that Save.FlagNotSet accepts counts as satisfied; otherwise activeFlag must be on
        // and inactiveFlag must be off.
        bool activeOn = Save.FlagNotSet(activeFlag) || GlobalHub.Instance.save.GetFlag(activeFlag).on;
        bool inactiveOn = Save.FlagNotSet(inactiveFlag) || !GlobalHub.Instance.save.GetFlag(inactiveFlag).on;
        return base.CanTrigger(collision) && !triggered && activeOn && inactiveOn;
    }
}
