/*
 * Cutscene event that calls Activate on the assigned OnPath.
 */
using UnityEngine;

public class OnPathEvent : Event{
	public OnPath onPath;
	protected override void Activate() {
		onPath.Activate();
	}
}
