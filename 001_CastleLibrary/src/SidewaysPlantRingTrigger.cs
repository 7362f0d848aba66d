/*
 * Plays the plant cutscene only on the first trigger, using a save flag to remember it.
 */
using UnityEngine;

public class SidewaysPlantRingTrigger : Trigger
{
	public Cutscene plantCutscene;
	public string flag;

	protected override void OnTrigger()
	{
		if (!GlobalHub.Instance.GetSave().GetFlag(flag).On())
		{
			GlobalHub.Instance.GetSave().SetFlag(flag, true);
			GlobalHub.Instance.SetCutscene(plantCutscene);
		}
	}
}
