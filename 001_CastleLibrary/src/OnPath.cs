/*
 * Moves an object along its own copy of a Path, starting at node offset. While activated, the path
 * advances each frame; at its end the path resets and, unless it cycles, stops. The offset eases
 * toward the path position by ten times the frame time, and the rotation can blend between path
 * rotations.
 */
using UnityEngine;

public class OnPath : Moving
{
    public Path path;
    public bool activated;
    public int offset;
    public bool rotateOnPath;
    public float rotateCompletionMod = 2f;

    Vector3 recChange;

    public void Start()
    {
        base.Start();
        path = Instantiate(path);
        path.ResetWithNodeIndex(offset);
    }

    public new void Update()
    {
        base.Update();

        if (activated)
        {
            if (!path.IsFinished())
            {
                path.UpdatePath();
            }
            else
            {
                path.Reset();
                if (!path.cycle)
                {
                    activated = false;
                }
            }
        }

        if (rotateOnPath)
        {
            transform.localRotation = Quaternion.Lerp(path.GetRotationPrev(), path.GetRotation(), rotateCompletionMod * path.GetPercent());
        }
    }

    protected override void UpdateChangeInPosition()
    {
        recChange = Vector3.Lerp(recChange, path.GetPosition(), 10*Time.deltaTime);
        change = recChange;
    }

    public void Activate()
    {
        activated = true;
    }
}
