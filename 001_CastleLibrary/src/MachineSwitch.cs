/*
 * When pressed, starts its cutscene and activates the machine platform's path.
 */
using UnityEngine;

public class MachineSwitch : Switch
{
    public Cutscene cutscene;
    public OnPath machinePlatform;

    protected override void OnTrigger()
    {
        GlobalHub.Instance.SetCutscene(cutscene);
        machinePlatform.Activate();
    }
}
