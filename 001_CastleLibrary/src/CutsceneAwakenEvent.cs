/*
 * Sets the target GameObject active or inactive, as chosen by awaken, on activation.
 */
using UnityEngine;

public class CutsceneAwakenEvent : Event {
    public bool awaken = true;
    public GameObject toAwaken;

    protected override void Activate()
    {
        toAwaken.SetActive(awaken);
    }
}
