/*
 * Cutscene event that calls GlobalHub's Die when the cutscene activates it.
 */
using UnityEngine;

public class CutsceneDieEvent : Event {
	protected override void Activate() {
		GlobalHub.Instance.Die();
	}
}
