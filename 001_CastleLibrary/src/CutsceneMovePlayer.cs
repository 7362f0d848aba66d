using UnityEngine;

/// <summary>
/// Cutscene event that moves the player to the target transform.
/// </summary>
public class CutsceneMovePlayer : Event
{
	public Transform to; 

	protected override void Activate()
	{
		GlobalHub.Instance.player.Move(to);
	}
}
