/*
 * Deletes save slot num, then switches menus like MO_CHANGE_MENU.
 */
using UnityEngine;
using TMPro;

public class MO_DELETE_FILE : MO_CHANGE_MENU
{
	[Range(1, 3)]
	public int num;

	public override bool OnSelect()
	{
		SaveHandler.DeleteFile(num);
		return base.OnSelect();
	}
}
