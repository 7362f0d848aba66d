/*
 * Moving object that flattens while touched and re-inflates after being left; it adds no
 * positional movement.
 */
using UnityEngine;

public class Whoopee : Moving
{
    public float defSpeed = 1f;
    private bool deflating;

    protected override void UpdateChangeInPosition()
    {

    }

    private void Update()
    {
        base.Update();
        // Height eases toward 0.1 or 1 at defSpeed per second, so the squash never reaches zero.
        float target = deflating ? 0.1f : 1f;
        Vector3 scale = transform.localScale;
        scale.y = Mathf.Lerp(scale.y, target, defSpeed * Time.deltaTime);
        transform.localScale = scale; 
    }

    public override void Touch()
    {
        deflating = true;
    }

    public override void Leave()
    {
        deflating = false;
    }
}
