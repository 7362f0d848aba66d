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

    protected override void LoadStateA()
    {
    }

    protected override void LoadStateB()
    {
    }
}
