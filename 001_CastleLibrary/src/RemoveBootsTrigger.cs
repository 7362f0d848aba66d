/*
 * When triggered while the player wears hover boots, it plays the shared boots warning cutscene if
 * warning is set; otherwise it calls EquipHoverBoots(false, true).
 */
using UnityEngine;

public class RemoveBootsTrigger : Trigger
{
    public bool warning;

    protected override void OnTrigger()
    {
        if (GlobalHub.Instance.GetPlayer().WearingHoverBoots())
        {
            if (warning)
            {
                GlobalHub.Instance.SetCutscene(GlobalHub.Instance.bootsWarnCutscene);
            }
            else
            {
                GlobalHub.Instance.GetPlayer().EquipHoverBoots(false, true);
            }
        }
    }
}
