/*
 * When pressed, calls Activate on every entry of activates in list order, then starts cutscene
 * through the hub.
 */
using System.Collections.Generic;
using UnityEngine;

public class GenericActivationSwitch : Switch
{
    //A switch that activates different behaviors.

    public List<Activation> activates;
    public Cutscene cutscene;

    protected override void OnTrigger()
    {
        foreach (Activation a in activates)
        {
            a.Activate();
        }
        GlobalHub.Instance.SetCutscene(cutscene);
    }
}
