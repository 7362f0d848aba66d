/*
 * When triggered, registers this checkpoint with the global hub.
 */
using UnityEngine;

public class Checkpoint : Trigger
{
    protected override void OnTrigger()
    {
        GlobalHub.Instance.SetCheckpoint(this);
    }
}
