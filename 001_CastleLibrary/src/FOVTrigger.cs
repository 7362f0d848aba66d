/// <summary>
/// On triggering, sets GlobalHub's FOV target to fov; on exit, runs base exit handling and passes
/// 0.
/// </summary>
public class FOVTrigger : ToggleTrigger {
    public float fov;

    protected override void OnTrigger() {
        GlobalHub.Instance.SetFOVTarget(fov);
    }

    protected override void OnTriggerExit() {
        base.OnTriggerExit();
        GlobalHub.Instance.SetFOVTarget(0f);
    }
}
