/*
 * Cutscene event that moves the player to the target transform.
 */
using UnityEngine;

public class CSMovePlayerTo : Event {

	public Transform to;

	protected override void Activate()
	{
		GlobalHub.Instance.player.Move (to);
	}
}
