/*
 * A wall switch that moves in by depression when first whacked and stays in; Update eases the
 * local position toward targetPosition. Later whacks return false until Deactivate clicks it back
 * out.
 */
using UnityEngine;

public class WallSwitchGeneric : Whackable {
    public bool activated = false;
    public Vector3 depression = new Vector3(-0.25f, 0f);
    protected Vector3 basePosition;
    protected Vector3 targetPosition;
    
    public void Start()
    {
        basePosition = transform.localPosition;
        if (activated)
        {
            // Starting activated begins with the target pushed in; for example, a base of (0,0,0)
            // with the default depression gives (-0.25,0,0).
            targetPosition = basePosition + depression;
        }
        else
        {
            targetPosition = basePosition;
        }
    }

    public void Update()
    {
        transform.localPosition = Vector3.Lerp(transform.localPosition, targetPosition, 5f * Time.deltaTime);
    }

    protected override bool HandleWhack(WhackType type, GameObject source)
    {
        if (!activated)
        {
            Activate();
            return true;
        }
        return false;
    }

    protected virtual void Activate()
    {
        activated = true;
        // Moves the shared click sound to this switch before playing it.
        StockSFX.Instance.click.transform.position = transform.position;
        StockSFX.Instance.click.Play();
        targetPosition = basePosition + depression;
    }

    public virtual void Deactivate()
    {
        activated = false;
        StockSFX.Instance.click.Play();
        targetPosition = basePosition;
    }

    public bool Activated()
    {
        return activated;
    }
}
