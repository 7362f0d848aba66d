/*
 * Rotates between inactiveRotation and activeRotation on Activate and Deactivate, and snaps to
 * either one on load. Only the load states rebuild rotationTimer with rotationTime; otherwise the
 * 120 default stays.
 */
using UnityEngine;

public class RotateActivation : Activation
{
    public int rotationTime = 120;
    private Timer rotationTimer = new Timer(120);
    public Quaternion inactiveRotation;
    public Quaternion activeRotation;
    private Quaternion targetRotation;
    void StartUp()
    {
        rotationTimer = new Timer(rotationTime);
    }
    protected override void LoadStateA()
    {
        StartUp();
        // Load states set the rotation and the flag directly, without playing a rotation.
        transform.localRotation = inactiveRotation;
        activated = false;
    }
    protected override void LoadStateB()
    {
        StartUp();
        transform.localRotation = activeRotation;
        activated = true;
    }
    void Update()
    {
        rotationTimer.Update();
        // The eased t is applied from the current rotation each update, so the steps compound and
        // the target is reached ahead of the curve alone.
        float t = CastleLibrary.EaseInAndOut(rotationTimer.GetPercent());
        if (rotationTimer.Active())
        {
            transform.localRotation = Quaternion.Lerp(transform.localRotation, targetRotation, t);
        }
        else if (rotationTimer.JustDeactivated())
        {
            // Snaps exactly onto the target when the timer ends.
            transform.localRotation = targetRotation;
        }
    }
    public override void Activate()
    {
        // Rotates first, then plays a sound if an AudioSource is present.
        HandleActivate();
        if (GetComponent<AudioSource>())
        {
            GetComponent<AudioSource>().Play();
        }
    }
    public override void Deactivate()
    {
        activated = false;
        targetRotation = inactiveRotation;
        // Restarting the timer mid-rotation turns back from the current rotation toward the new
        // target.
        rotationTimer.Reset();
    }
    protected virtual void HandleActivate()
    {
        activated = true;
        targetRotation = activeRotation;
        rotationTimer.Reset();
    }
}
