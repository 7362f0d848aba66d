/*
 * Base for pressable switches: Touch fires OnTrigger once and starts a press animation that lowers
 * the switch by depression over the timer. Deactivate lets it rise and be pressed again, and
 * loading state B shows it pressed without firing.
 */
using UnityEngine;

public abstract class Switch : TwoState
{
    protected bool activated;
    private float depression = 0.2f;
    private Timer depressTimer = new Timer(10.0f);
    private Vector3 basePosition;

    protected abstract void OnTrigger();

    public void Awake()
    {
        basePosition = transform.localPosition;
    }

    // Update is called once per frame
    protected void Update()
    {
        UpdatePosition();
        depressTimer.Update();
    }

    protected void UpdatePosition()
    {
        float y = basePosition.y;
        if (activated && depressTimer.Active())
        {
            // Halfway through the timer the switch has sunk 0.1 of its 0.2 depression; x comes
            // from the start position, but z keeps its current value.
            y -= depression * depressTimer.GetPercent();
        }
        else if (activated)
        {
            y -= depression;
        }
        transform.localPosition = new Vector3(basePosition.x, y, transform.localPosition.z);
    }

    //In the case of trigger-based switches
    public void Touch()
    {
        if (!activated)
        {
            StockSFX.Instance.click.Play();
            activated = true;
            OnTrigger();
            depressTimer.Reset();
        }
    }

    //In the case of switches that need to be turned off (pressure switches, mainly)
    public void Deactivate()
    {
        if (activated)
        {
            activated = false;
        }
    }

    public virtual void Leave()
    {

    }

    protected override void LoadStateA()
    {
        
    }

    protected override void LoadStateB()
    {
        activated = true;
        // Ending the timer skips the animation, so the switch sits fully down.
        depressTimer.End();
    }
}
