using UnityEngine;

public class Torch : Activation, ListenTo
{
	private bool snuffed;
	public TimerObj timer;

    public override void Activate()
    {
        snuffed = true;
        // Starts the shared timer only if it is not already running, so snuffing more torches does
        // not restart it.
        if (timer && !timer.GetTimer().Active())
            GlobalHub.Instance.SetTimerObj(timer);
    }

    public bool Correct()
    {
        return snuffed;
    }

    /// <summary>
    /// Relights only once the shared timer has run out; the listener calls this every frame while
    /// any torch is still lit.
    /// </summary>
    public override void Deactivate()
    {
        if (timer && !timer.GetTimer().Active())
            snuffed = false;
    }

    protected override void LoadStateA()
    {
    }

    protected override void LoadStateB()
    {
    }
}
