using UnityEngine;
using System;

/// <summary>
/// On activation, enables a component on componentOwner whose type is looked up from the
/// componentClass string.
/// </summary>
public class CutsceneComponentEvent : Event {
	public string componentClass;
    public GameObject componentOwner;

    protected override void Activate()
    {
        // Type.GetType returns null for a name it cannot resolve in the loaded assemblies.
        Type type = Type.GetType(componentClass);
        MonoBehaviour mono = (MonoBehaviour)componentOwner.GetComponent(type);

        mono.enabled = true;
    }
}
