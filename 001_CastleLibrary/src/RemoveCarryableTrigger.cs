/*
 * On triggering, plays removeCarryableCutscene only when the player's RemoveCarryable call returns
 * true.
 */
using UnityEngine;

public class RemoveCarryableTrigger : Trigger {
    public Cutscene removeCarryableCutscene;

    protected override void OnTrigger() {
        if(GlobalHub.Instance.GetPlayer().RemoveCarryable()) {
            GlobalHub.Instance.SetCutscene(removeCarryableCutscene);
        }
    }
}
