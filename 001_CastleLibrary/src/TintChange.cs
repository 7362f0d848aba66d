/*
 * Fades the Tint colour over duration on activation or deactivation, and snaps straight to tintA
 * or tintB when a state loads.
 */
using UnityEngine;

public class TintChange : Activation
{
    private Tint tint;

    public Color tintA, tintB;
    public int duration = 30;
    private Timer timer = new Timer(30);

    public void Awake()
    {
        tint = GetComponent<Tint>();
    }

    public void Update()
    {
        timer.Update();
        if (timer.Active())
        {
            // Activation runs from tintA to tintB as progress rises. Deactivation runs the other
            // way, from tintB back to tintA.
            tint.tint = Color.Lerp(tintA, tintB, activated ? timer.GetPercent() : 1 - timer.GetPercent());
            tint.Apply();
        }
    }

    public override void Activate()
    {
        activated = true;
        timer.Reset(duration);
    }

    public override void Deactivate()
    {
        base.Deactivate();
        activated = false;
        timer.Reset(duration);
    }

    protected override void LoadStateA()
    {
        // Looks up Tint here rather than relying on the assignment in Awake.
        tint = GetComponent<Tint>();
        tint.tint = tintA;
        tint.Apply();
    }

    protected override void LoadStateB()
    {
        tint = GetComponent<Tint>();
        tint.tint = tintB;
        tint.Apply();
    }
}
