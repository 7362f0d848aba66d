/*
 * Changes the music pitch modifier when the trigger fires, and resets it to 1 when any collider
 * leaves the volume.
 */
using UnityEngine;

public class PitchChangeTrigger : Trigger {
    public float pitchChange = 0.5f;
    public bool slow = true;

    protected override void OnTrigger()
    {
        GlobalHub.Instance.musicHandler.SetPitchModifier(pitchChange, slow);
    }

    new private void OnTriggerExit(Collider other)
    {
        GlobalHub.Instance.musicHandler.SetPitchModifier(1f, slow);
    }
}
