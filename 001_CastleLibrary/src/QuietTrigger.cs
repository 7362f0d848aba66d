/*
 * While the trigger is active, sets music and ambience to the configured volumes through
 * GlobalHub's handlers; on exit it returns both to 1.
 */
using UnityEngine;
public class QuietTrigger : ToggleTrigger
{
    public float volumeMusic; //1 = default, <1 = qitet, >1 = louder(?)
    public float volumeAmbience;

    protected override void OnTriggerExit()
    {
        Debug.Log("Quiet Trigger " + name + " disabled", this);
        GlobalHub.Instance.musicHandler.Quiet(1);
        GlobalHub.Instance.ambienceHandler.Quiet(1);
    }

    protected override void OnTrigger()
    {
        Debug.Log("Quiet Trigger " + name + " enabled", this);
        GlobalHub.Instance.musicHandler.Quiet(volumeMusic);
        GlobalHub.Instance.ambienceHandler.Quiet(volumeAmbience);
    }
}
