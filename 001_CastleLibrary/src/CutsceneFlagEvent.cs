using UnityEngine;

/// <summary>
/// Writes the flag to the save with the chosen value on activation.
/// </summary>
public class CutsceneFlagEvent : Event
{
	public string flag;
	public bool on = true;

	protected override void Activate()
	{
		GlobalHub.Instance.save.SetFlag (flag, on);
	}
}
