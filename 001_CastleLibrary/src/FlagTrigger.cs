using UnityEngine;

public class FlagTrigger : Trigger {
    public string flag;
    public bool setting;
    public bool maintain = true;
    protected override void OnTrigger() {
        GlobalHub.Instance.GetSave().SetFlag(flag, setting);
        // Clearing triggered lets it fire again, so the flag is re-set on every entry.
        if(maintain) triggered = false;
    }
}
