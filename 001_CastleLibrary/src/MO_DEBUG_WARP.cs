/*
 * Warps to its area from origin and closes the menu; DebugWorldSelect creates one per area.
 */
using UnityEngine;

public class MO_DEBUG_WARP : MenuOption
{
	public Area area;

	public Transform origin;

	public override bool OnSelect()
	{
		GlobalHub.Instance.StartWarp(area, origin, false, new Quaternion(), false, 1);
		MenuHandler.Instance.CloseMenu();
		return true;
	}

	public Area GetArea()
	{
		return area;
	}

	public void SetArea(Area area)
	{
		this.area = area;
	}
}
