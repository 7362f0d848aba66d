using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System;

/// <summary>
/// Debug page listing every area of every world as a warp option.
/// </summary>
public class DebugWorldSelect : CursorPage
{
	public MO_DEBUG_WARP mo_debug_warp_prefab;

	public TextMeshProUGUI currentAreaText;
	public TextMeshProUGUI currentWorldText;

	public Transform origin;

	/*
	 * How does this work:
	 * We store all worlds in the game. For each world, we store all areas. For each area, we make a menu option.
	 * The cursor index bounds are set to the max index as worlds has 0 as min index.
	 */
	public override void Open()
	{
		List<World> worldsList = new List<World>(FindObjectsOfType<World>());
		worldsList.Sort();

		print("DebugWorldSelect " + this.name + " found worlds. Length: " + worldsList.Count);
		// The options of an earlier opening go. Room for 64 options, doubled when more areas are
		// found.
		if (menuOptions != null)
			foreach (MenuOption old in menuOptions)
				if (old) Destroy(old.gameObject);
		menuOptions = new MenuOption[64];
		int index = 0;

		foreach (World world in worldsList)
		{
			Area[] areas = world.GetComponentsInChildren<Area>(true);
			foreach (Area area in areas)
			{
				MO_DEBUG_WARP mo = Instantiate(mo_debug_warp_prefab);
				mo.gameObject.transform.SetParent(this.transform);
				mo.SetArea(area);
				mo.origin = origin;
				mo.name = "MO_DW_" + area.name;
				if (index == menuOptions.Length)
					Array.Resize(ref menuOptions, index * 2);
				menuOptions[index] = mo;
				index++;
			}
		}

		// Bound uses the areas actually made, not the array length, since unused slots stay null.
		cursorIndexBounds.y = index - 1;

		print("Menu " + this.name + " initialized menu options made from areas. Amount: " + menuOptions.Length);
	}

	public override void PageUpdate()
	{
		base.PageUpdate();
		MO_DEBUG_WARP menuOption = (MO_DEBUG_WARP)GetMenuOption();

		string areaName;
		string worldName = "";

		if(menuOption == null)
		{
			areaName = "Menu option is NULL. Unexpected behavior";
		} else
		{
			Area area = menuOption.GetArea();

			if(area == null)
			{
				areaName = "Area is NULL. Unexpected behavior";
			} else
			{
				areaName = area.GetName();
				// Assumes every area sits under a World, as it was found through one.
				worldName = area.GetComponentInParent<World>().displayName.GetLocalizedString();
			}
		}

		currentAreaText.SetText("AREA: " + areaName);
		currentWorldText.SetText("WORLD: " + worldName);
	}
}
