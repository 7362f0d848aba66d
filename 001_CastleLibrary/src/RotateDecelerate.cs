/*
 * Activate starts a spin around this object's position. The spin begins at speed degrees per
 * second and slows as the timer's percent rises, reaching zero when the timer stops. The axis is
 * made from the world X, Y and Z flags.
 */
using UnityEngine;

public class RotateDecelerate : Activation
{
    public int duration;
    public float speed;

    public bool x;
    public bool y;
    public bool z;

    private Timer timer = new Timer(0);

    public override void Activate()
    {
        timer.Reset(duration);
    }

    public void Update()
    {
        timer.Update();

        float p = 0;
        if(timer.Active())
        {
            p = 1 - timer.GetPercent();
        }

        transform.RotateAround(transform.position, new Vector3(x ? 1 : 0, y ? 1 : 0, z ? 1 : 0), p * speed * Time.deltaTime);
    }

    protected override void LoadStateA()
    {
    }

    protected override void LoadStateB()
    {
    }
}
