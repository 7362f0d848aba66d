/*
 * Rotates the object from its starting rotation to fallenAngle once activated, over fallTime with
 * a speed-up easing curve, and then holds it there. LoadStateA and LoadStateB set the upright or
 * fallen pose directly, with no animation.
 */
using UnityEngine;

public class FallOver : Activation {
    public int fallTime = 30;
    public Quaternion fallenAngle;

    private Timer fallingTimer = new Timer(0f);
    private Quaternion originalRotation;
    private bool fallen = false;
    private TwoState twoState;

    public override void Activate()
    {
        // Activating again after falling does nothing.
        if (fallen) return;
        fallen = true;
        fallingTimer.Reset(fallTime);
    }

    new public void Awake()
    {
        originalRotation = transform.localRotation;
    }

    public void Update()
    {
        fallingTimer.Update();

        if (fallingTimer.Active() && fallen) {
            float transitionVal = CastleLibrary.GetTransition(fallingTimer.GetPercent(), CastleLibrary.ZoomType.SPEEDUP);
            transform.localRotation = Quaternion.Lerp(originalRotation, fallenAngle, transitionVal);
        } else if (fallen) {
            transform.localRotation = fallenAngle;
        }
    }

    protected override void LoadStateA()
    {
        Awake();
        fallen = false;
        transform.localRotation = originalRotation;
    }

    protected override void LoadStateB()
    {
        Awake();
        fallen = true;
        transform.localRotation = fallenAngle;
    }
}
