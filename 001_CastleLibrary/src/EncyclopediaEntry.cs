/*
 * Menu option for one encyclopedia entry. Open reads the entry's save flag and writes its name, or
 * "????" while locked, into the option's own label; GetEntryDefn builds the localized name,
 * description and element that Encyclopedia shows.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Localization;

public class EncyclopediaEntry : MenuOption
{
	public LocalizedString nameLocalizedStr;
	public LocalizedString entryLocalizedStr;

	public GameObject model;

	public TextMeshProUGUI nameTextbox;

	public string flag;
	public Element element;

	private bool visible;

	public override void Open()
	{
		Save save = GlobalHub.Instance.GetSave();
		visible = save.GetFlag(flag).On();

		string nameText;
		if (visible)
		{
			// An unlocked entry whose strings fail to load also shows "????".
			nameText = GetEntryDefn()?.GetName() ?? "????";
		} else
		{
			nameText = "????";
		}
		nameTextbox.SetText(nameText);
	}

	public bool IsVisible()
	{
		return visible;
	}

	/// <summary>
	/// Builds a new definition on every call and returns null, after logging, when either string is
	/// null or the lookup throws.
	/// </summary>
	public EntryDefn GetEntryDefn()
	{
		EntryDefn entry;
		try
		{
			string entryStr = entryLocalizedStr.GetLocalizedString();
			if (entryStr == null)
			{
				Debug.LogError("Entry string is null", this);
				return null;
			}

			string nameStr = nameLocalizedStr.GetLocalizedString();
			if (nameStr == null)
			{
				Debug.LogError("Name string is null", this);
				return null;
			}

			entry = new EntryDefn(nameStr, entryStr, element);
		} catch(System.Exception e)
		{
			Debug.LogError(e, this);
			return null;
		}
		
		return entry;
	}

	public override bool OnSelect()
	{
		// Returning false means Menu plays no select sound for entries.
		return false;
	}

	public class EntryDefn
	{
		private readonly string name;
		private readonly string desc;
		private readonly Element element;

		public EntryDefn(string name, string desc, Element element)
		{
			this.name = name;
			this.desc = desc;
			this.element = element;
		}

		public string GetName()
		{
			return name;
		}

		public string GetDesc()
		{
			return desc;
		}

		public Element GetElement()
		{
			return element;
		}
	}

	public enum Element
	{
		EARTH,
		FIRE,
		WATER,
		AIR,
		DARK,
		NONE
	}
}
