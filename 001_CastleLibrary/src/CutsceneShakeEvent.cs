using UnityEngine;
using Cinemachine;

/// <summary>
/// Shakes the camera through this object's CinemachineImpulseSource with the set impulse; Awake
/// logs an error if that component is absent.
/// </summary>
public class CutsceneShakeEvent : Event
{
	public float impulse;

	public void Awake()
    {
		if (!GetComponent<CinemachineImpulseSource>())
			Debug.LogError ("Missing CinemachineImpulseSource", this);
    }

	protected override void Activate()
    {
        GetComponent<CinemachineImpulseSource>().GenerateImpulse(impulse);
    }
}
