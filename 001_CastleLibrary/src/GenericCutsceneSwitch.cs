/*
 * When pressed, starts its cutscene through the hub.
 */
using UnityEngine;

public class GenericCutsceneSwitch : Switch
{
    public Cutscene cutscene;

    protected override void OnTrigger()
    {
        GlobalHub.Instance.SetCutscene(cutscene);
    }
}
