/*
 * Hides the cave object while the trigger is active and shows it again on exit, applying that
 * state in every Update.
 */
using UnityEngine;
public class SagePlatformTrigger : ToggleTrigger
{
    private bool caveActive = true;

    public GameObject cave;

    private void Update()
    {
        cave.SetActive(caveActive);
    }

    protected override void OnTrigger()
    {
        caveActive = false;
    }

    protected override void OnTriggerExit()
    {
        caveActive = true;
    }
}
