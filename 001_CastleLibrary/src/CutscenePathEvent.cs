/*
 * Cutscene event that puts an object onto a reset clone of a path and starts it moving. If no
 * object is set, the player is used when usePlayer is on. Working on a clone leaves the assigned
 * path object as it was.
 */
using UnityEngine;

public class CutscenePathEvent : Event {
	public OnPath onPath;
	public Path path;
	public bool usePlayer = false;

	protected override void Activate() {

		if(onPath == null){
			if(usePlayer){
				onPath = GlobalHub.Instance.player.GetComponent<OnPath>();
			}else{
				Debug.LogError("Object to put on path is null", this);
				return;
			}
		}

		Path newPath = Object.Instantiate(path);
		newPath.Reset();

		onPath.path = newPath;

		onPath.enabled = true;

		onPath.Activate();
	}
}
