/*
 * Platform that sinks after being stood on and rises after being left, each only once a delay
 * timer has run out. Touch and Leave both restart timerSink and set touched;
 * UpdateChangeInPosition then moves percent toward 1 or 0, and the rumble volume follows the
 * timer's percent.
 */
using UnityEngine;

public class SinkOnTouch : Moving
{
    public float movement = -1;
    public float speed = 1;
    public AudioSource sfxRumble;

    private Timer timerSink = new Timer(30);
    private bool touched;
    private float percent;

    public void Update()
    {
        base.Update();
        timerSink.Update();

        sfxRumble.volume = Mathf.Clamp(timerSink.GetPercent(), 0f, 1f);
    }

    protected override void UpdateChangeInPosition()
    {
        float sign = 0;
        if (IsRising())
        {
            sign = -speed;
        }
        else if (IsSinking())
        {
            sign = speed;
        }
        
        percent += Time.deltaTime * sign;
        percent = Mathf.Clamp(percent, 0f, 1f);

        // With movement -1, a percent of 0.5 gives change.y of -0.5.
        change.y = movement * percent;
    }

    public override void Touch()
    {
        base.Touch();
        timerSink.Reset();
        touched = true;
        sfxRumble.Play();
    }

    public override void Leave()
    {
        base.Leave();
        timerSink.Reset();
        touched = false;
        sfxRumble.Stop();
    }

    private bool IsSinking()
    {
        return touched && !timerSink.Active();
    }

    private bool IsRising()
    {
        return !touched && !timerSink.Active();
    }
}
