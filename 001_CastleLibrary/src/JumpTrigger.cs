/*
 * When triggered, turns the target to face the way the player model faces and moves the player to
 * it.
 */
using UnityEngine;

public class JumpTrigger : Trigger
{
    public GameObject target;

    protected override void OnTrigger()
    {
        target.transform.rotation = GlobalHub.Instance.player.GetModel().transform.rotation;
        GlobalHub.Instance.player.Move(target.transform);
    }
}
