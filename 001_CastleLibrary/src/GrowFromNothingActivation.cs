using UnityEngine;

/// <summary>
/// Grows the object from nothing to its original scale when activated.
/// </summary>
public class GrowFromNothingActivation : Activation
{
    public int growTime = 60;

    private Timer growTimer = new Timer(0);
    private Vector3 scaleFull;
    private bool scaleSet;

    void Update()
    {
        // Scale is written only while growing; the last frame lands on the full scale.
        if (!growTimer.Active())
        {
            return;
        }
        growTimer.Update();
        float t = CastleLibrary.EaseInAndOut(Mathf.Clamp01(growTimer.GetPercent()));
        transform.localScale = Vector3.Lerp(Vector3.zero, scaleFull, t);
    }

    public override void Activate()
    {
        // Repeated calls do nothing once it has started growing.
        if (activated)
        {
            return;
        }
        SetupScale();
        activated = true;
        growTimer.Reset(growTime);
        transform.localScale = Vector3.zero;
    }

    protected override void LoadStateA()
    {
        SetupScale();
        activated = false;
        growTimer.End();
        transform.localScale = Vector3.zero;
    }

    protected override void LoadStateB()
    {
        SetupScale();
        activated = true;
        growTimer.End();
        transform.localScale = scaleFull;
    }

    private void SetupScale()
    {
        // The original scale is captured once, before anything shrinks it.
        if (scaleSet)
        {
            return;
        }
        scaleFull = transform.localScale;
        scaleSet = true;
    }
}
