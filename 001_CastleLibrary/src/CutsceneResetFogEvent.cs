/*
 * Cutscene event that calls Activate(false, true) on GlobalHub's current area.
 */
using UnityEngine;

public class CutsceneResetFogEvent : Event {
	protected override void Activate() {
		GlobalHub.Instance.GetArea().Activate(false, true);
	}
}
