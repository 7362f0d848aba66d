/*
 * Shifts the current area by this teleporter's offset from destTeleporter, plus destMod, instead
 * of moving the player.
 */
using UnityEngine;

public class Teleporter : Trigger {
    public Teleporter destTeleporter;
    public Vector3 destMod;

    protected override void OnTrigger()
    {
        GlobalHub.Instance.GetArea().transform.position += transform.position - destTeleporter.transform.position + destMod;
    }
}
