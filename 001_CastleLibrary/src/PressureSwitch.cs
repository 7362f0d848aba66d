/*
 * A switch held only while pressed: Leave stops the loop sound and releases it, and while it is
 * held each frame runs the subclass's UpdateActive and keeps loopSFX playing.
 */
using UnityEngine;

public abstract class PressureSwitch : Switch
{
    public AudioSource loopSFX;
    
    public override void Leave()
    {
        if (loopSFX != null)
        {
            loopSFX.Stop();
        }
        Deactivate();
    }

    protected void Update()
    {
        base.Update();
        if (activated)
        {
            UpdateActive();
            if (loopSFX != null)
            {
                if (!loopSFX.isPlaying)
                {
                    loopSFX.Play();
                }
            }
        }
    }

    protected abstract void UpdateActive();
}
