using UnityEngine;

public class FlagTrigger : Trigger {
    public string flag;
    public bool setting;
    public bool maintain = true;
    protected override void OnTrigger() {
        GlobalHub.Instance.GetSave().SetFlag(flag, setting);
        // Clearing triggered keeps IsTriggered() false after each entry; OnTrigger runs on every
        // entry either way, so the flag is set each time.
        if(maintain) triggered = false;
    }
}
