using UnityEngine;

/// <summary>
/// Hands the animation name to GlobalHub's SetCutsceneAnim on activation.
/// </summary>
public class CutscenePlayerAnimEvent : Event
{
	public string anim;

	protected override void Activate()
	{
		GlobalHub.Instance.SetCutsceneAnim(anim);
	}
}
