/*
 * Starts its cutscene on a whack unless it was already whacked without canRepeat, or the
 * cutscene's save flag is already on.
 */
using UnityEngine;

// Light whack that plays a cutscene (only for first whack)
public class WhackForCutscene : Whackable {
    public Cutscene cutscene;
    public bool canRepeat = false;
    private bool whacked = false;
    
    protected override bool HandleWhack(WhackType type, GameObject source)
    {
        if (whacked && !canRepeat)
        {
            return false;
        }
        if (GlobalHub.Instance.GetSave().GetFlag(cutscene.flag).On())
        {
            Debug.Log("Flag " + cutscene.flag + " is on, so whack for cutscene is ignored");
            return false;
        } else
        {
            GlobalHub.Instance.SetCutscene(cutscene);
            whacked = true;
        }
        return true;
    }
}
