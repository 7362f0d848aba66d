/*
 * Cutscene event that sets the enabled flag of one component, found by its type name, on a target
 * object.
 */
using System;
using UnityEngine;

public class CutsceneEnableEvent : Event {
	public GameObject toDisable;
	public String toDisableClass;
	public bool enabledSetting;

	protected override void Activate() {
		Type ty = Type.GetType(toDisableClass);
		((MonoBehaviour)toDisable.GetComponent(ty)).enabled = enabledSetting;
	}		
}
