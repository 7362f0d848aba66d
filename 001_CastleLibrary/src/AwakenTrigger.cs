/*
 * When the trigger fires, runs base handling, then sets toAwaken active to match the active field.
 */
using UnityEngine;

public class AwakenTrigger : Trigger {
    public bool active = true;
    public GameObject toAwaken;

    protected override void OnTrigger() {
        base.OnTrigger();
        toAwaken.SetActive(active);
    }
}
