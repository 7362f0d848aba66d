/*
 * Shows the name, description, element icon and model of the encyclopedia entry under the cursor.
 * Its pages' CursorPage calls ChangeActiveEntry when the cursor moves, and Open and HandleFlip
 * refresh the entry after the page changes, each going through SetEntry. Entries whose save flag
 * is off show defaultEntry instead.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Encyclopedia : Menu
{
	public TextMeshProUGUI nameTextbox;
	public TextMeshProUGUI descTextbox;
	public EncyclopediaEntry defaultEntry;

	public RawImage imageElement;

	public Texture texEarth;
	public Texture texFire;
	public Texture texWater;
	public Texture texAir;
	public Texture texDark;
	public Texture texNone;

	private EncyclopediaEntry activeEntry;

	public void Awake()
	{
		// Shortens the page flip from MenuScreen's default of 30.
		timeToPageFlip = 1f;
	}

	public override void Open()
	{
		// base.Open opens the pages first, so the options exist before the active entry is read.
		base.Open();
		SetEntry(GetActiveEntry());
	}

	protected override void HandleFlip(int move)
	{
		base.HandleFlip(move);
		SetEntry(GetActiveEntry());
	}

	public void ChangeActiveEntry()
	{
		SetEntry(GetActiveEntry());
	}

	private EncyclopediaEntry GetActiveEntry()
	{
		return GetMenuOption().GetComponent<EncyclopediaEntry>();
	}

	public void SetEntry(EncyclopediaEntry newEntry)
	{
		// Staying on the same unlocked entry does nothing, so its model is not toggled off and on.
		if(newEntry == activeEntry)
		{
			return;
		}

		if (activeEntry)
		{
			activeEntry.model.SetActive(false);
		}

		// Moving between two locked entries turns defaultEntry's model off and back on, since
		// newEntry never equals it.
		if(newEntry.IsVisible())
		{
			activeEntry = newEntry;
		} else
		{
			activeEntry = defaultEntry;
		}

		EncyclopediaEntry.EntryDefn entryDefinition = activeEntry.GetEntryDefn();
		if (entryDefinition == null)
		{
			Debug.LogError("Entry defn is null", newEntry);
			return;
		}

		nameTextbox.SetText(entryDefinition.GetName());
		descTextbox.SetText(entryDefinition.GetDesc());
		activeEntry.model.SetActive(true);
		switch (entryDefinition.GetElement())
		{
			case EncyclopediaEntry.Element.EARTH:
				imageElement.texture = texEarth;
				break;
			case EncyclopediaEntry.Element.FIRE:
				imageElement.texture = texFire;
				break;
			case EncyclopediaEntry.Element.WATER:
				imageElement.texture = texWater;
				break;
			case EncyclopediaEntry.Element.AIR:
				imageElement.texture = texAir;
				break;
			case EncyclopediaEntry.Element.DARK:
				imageElement.texture = texDark;
				break;
			case EncyclopediaEntry.Element.NONE:
				imageElement.texture = texNone;
				break;
		}
		
	}
}
