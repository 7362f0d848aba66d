/*
 * When triggered, ends the player's underwater and paddling states.
 */
using UnityEngine;

public class EndUnderwaterTrigger : Trigger
{
    protected override void OnTrigger()
    {
        GlobalHub.Instance.player.EndUnderwaterAndPaddling();
    }
}
