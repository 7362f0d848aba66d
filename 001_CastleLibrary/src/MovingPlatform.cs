/*
 * Platform that moves between its start and diff and back over one cycle of time. It pauses for
 * time/4 at each end, then plays extend or retract as it leaves.
 */
using UnityEngine;
public class MovingPlatform : Moving
{
    public Vector3 diff;
    private Timer timer;
    private Timer holdTimer;
    public int time;
    public int offset;
    private float prevt = 0;
    public AudioSource extend;
    public AudioSource retract;
    public new void Start()
    {
        base.Start();
        timer = new Timer(time);
        timer.Reset();
        // offset staggers platforms that share the same time.
        timer.SetCounter(offset);
        // Uses integer division, so time 150 gives a hold of 37.
        holdTimer = new Timer(time / 4);
    }
    public new void Update()
    {
        base.Update();
        holdTimer.Update();
        // The cycle timer freezes during a hold and wraps around when it ends.
        if (!holdTimer.Active())
        {
            timer.Update();
            if (!timer.Active())
            {
                timer.Reset();
            }
        }
    }
    protected override void UpdateChangeInPosition()
    {
        // t runs from 0.5 down to -0.5 over a cycle, so x = 2|t| goes 1 to 0 to 1; at 25% progress
        // x is 0.5.
        float t = 0.5f - timer.GetPercent();
        float x = 2 * Mathf.Abs(t);
        // t changes sign at the midpoint and when the timer wraps, which are the two ends of
        // travel, so a hold starts there.
        if (Mathf.Sign(t) != Mathf.Sign(prevt))
        {
            holdTimer.Reset();
        }
        if (holdTimer.JustDeactivated())
        {
            (t > 0 ? extend : retract).Play();
        }
        change = Vector3.Lerp(new Vector3(), diff, x);
        prevt = t;
    }
}
