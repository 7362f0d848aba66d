/*
 * Cutscene event that manually fires the WarpTrigger on this same object.
 */
using UnityEngine;

public class CutsceneWarpEvent : Event {
	protected override void Activate() {
		GetComponent<WarpTrigger>().ManualTrigger();
	}

}
