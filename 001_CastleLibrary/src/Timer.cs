using UnityEngine;

/// <summary>
/// Counts ticks (about one frame at 60 fps) up from 0 toward max. A new timer is finished (counter
/// at max) until Reset starts it. The counter keeps going past max, so GetPercent can pass 1.
/// </summary>
public class Timer
{
    private float counter;
    private float max;
    private bool justDeactivated;

    public Timer(float max)
    {
        this.max = max;
        counter = max;
    }

    // Game time: mult ticks scaled by Time.timeScale, so it stops while paused and slows in hitlag.
    public void Update(float mult = 1)
    {
        Tick(mult * Time.timeScale);
    }

    // One unscaled tick, for menus that run while the game is paused.
    public void UpdateFixed()
    {
        Tick(1);
    }

    private void Tick(float amount)
    {
        bool wasActive = Active();
        counter += amount;
        // True only until the next update.
        justDeactivated = wasActive && !Active();
    }

    public bool Active()
    {
        return counter < max;
    }

    // True after the update that made the counter reach max.
    public bool JustDeactivated()
    {
        return justDeactivated;
    }

    // Not clamped. A max of 0 counts as finished.
    public float GetPercent()
    {
        if (max == 0)
            return 1;
        return counter / max;
    }

    public float GetCounter()
    {
        return counter;
    }

    public float GetMax()
    {
        return max;
    }

    public void SetCounter(float counter)
    {
        this.counter = counter;
    }

    public void Reset()
    {
        counter = 0;
        justDeactivated = false;
    }

    public void Reset(float max)
    {
        this.max = max;
        Reset();
    }

    // Finished at once; JustDeactivated does not fire.
    public void End()
    {
        counter = max;
    }

    // Finished, and a pending JustDeactivated is dropped too.
    public void EndAndDeactivate()
    {
        End();
        justDeactivated = false;
    }

    // Finishes t ticks from now, so the next updates show the end state and cross max.
    public void EndAfter(float t)
    {
        counter = max - t;
        justDeactivated = false;
    }
}
