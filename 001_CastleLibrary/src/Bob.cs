/*
 * Offsets the object from its starting local position by a sine wave of amplitude range, with set
 * speed and phase, along each enabled axis.
 */
using UnityEngine;

public class Bob : Moving
{
    public float range = 0.1f;
    public float speed = 1;
    public float offset;
    public bool y = true;
    public bool x;
    public bool z;

    protected override void UpdateChangeInPosition()
    {
        float val = range * Mathf.Sin(speed * Time.time + offset);
        if (x)
            change.x = val;
        if (y)
            change.y = val;
        if (z)
            change.z = val;
    }
}
