using UnityEngine;

/// <summary>
/// Destroys the target GameObject when the cutscene activates this event.
/// </summary>
public class CutsceneDestroyEvent : Event
{
	public GameObject toDestroy;

	protected override void Activate()
	{
		Destroy (toDestroy);
	}
}
