/*
 * Toggle option that flips the stored X or Y axis inversion, chosen by isY, and applies the
 * preferences at once.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Localization;

public class MO_AXIS : MenuOptionToggle
{
	public bool isY;

	protected override bool IsOn()
	{
		if(isY)
		{
			return PlayerPrefHandler.yAxisInverted;
		}
		return PlayerPrefHandler.xAxisInverted;
	}

	protected override void Toggle()
	{
		if(isY)
		{
			PlayerPrefHandler.yAxisInverted = !PlayerPrefHandler.yAxisInverted;
		} else
		{
			PlayerPrefHandler.xAxisInverted = !PlayerPrefHandler.xAxisInverted;
		}

		PlayerPrefHandler.Instance.Apply();
	}
}
