/*
 * Cutscene event that adds one collectible of the chosen type through GlobalHub.
 */
using UnityEngine;

public class CutsceneCollectibleEvent : Event {
	public Collectible.CollectibleType type;
	protected override void Activate() {
		GlobalHub.Instance.Collect(1, type);
	}
}
