/*
 * Switches to menuScreen on select; returning false skips the select sound.
 */
using UnityEngine;

public class MO_CHANGE_MENU : MenuOption
{
	public MenuScreen menuScreen;

	public override bool OnSelect()
	{
		MenuHandler.Instance.SetMenu(menuScreen, false);
		return false;
	}
}
