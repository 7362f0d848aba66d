/*
 * Cleans up by deactivating every active Electrode in the loaded scenes.
 */
using UnityEngine;

public class CleanUpInsideMonster : CleanUp
{
	public override void Clean ()
	{
		Electrode[] allElectrodes = FindObjectsOfType<Electrode> ();
		foreach (Electrode e in allElectrodes)
		{
			e.Deactivate ();
		}
	}
}
