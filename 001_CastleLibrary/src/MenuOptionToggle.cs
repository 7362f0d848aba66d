/*
 * Option that flips a setting on select and shows its state through the on or off localized text
 * and the select or regular color on BG.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Localization;

public abstract class MenuOptionToggle : MenuOption
{
	public LocalizedString offStr;
	public LocalizedString onStr;

	protected abstract void Toggle();
	protected abstract bool IsOn();

	public override void Open()
	{
		SetAppearance();
	}

	public override bool OnSelect()
	{
		Toggle();
		SetAppearance();
		return true;
	}

	protected void SetAppearance()
	{
		bool isOn = IsOn();
		text.text = isOn ? onStr.GetLocalizedString() : offStr.GetLocalizedString();
		BG.color = isOn ? selectColor : regularColor;
	}
}
