/*
 * Starts moving along its path when touched.
 */
using UnityEngine;

public class OnPathTouchActivate : OnPath
{
    public override void Touch()
    {
        Activate();
    }
}
