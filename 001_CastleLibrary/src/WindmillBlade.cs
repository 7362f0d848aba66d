/*
 * Runs Moving's update and spins 30 degrees a second about x, with position change disabled.
 */
using UnityEngine;

public class WindmillBlade : Moving
{
    private void Update()
    {
        base.Update();
        transform.Rotate(30.0f * Time.deltaTime, 0.0f, 0.0f);
    }

    protected override void UpdateChangeInPosition()
    {
        
    }
}
