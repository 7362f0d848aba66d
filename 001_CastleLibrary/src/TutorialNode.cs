/*
 * Describes one tutorial: its type, its name and a control hint for each input type. GetStrControl
 * picks the hint for the control type TutorialHandler reports, falling back to the keyboard text
 * with a warning for any other value.
 */
using UnityEngine;
using UnityEngine.Localization;

public class TutorialNode : MonoBehaviour
{
	public enum TutorialType
	{
		MOVE,
		CAMERA,
		INTERACT,
		JUMP,
		SUBMERGE,
		THROW,
		ATTACK,
		HOVER,
		FIRSTPERSON,
		ROLL,
		DROP,
		DIVE,
		PROJECTILE
	}

	public TutorialType type;
	public LocalizedString strName;
	public LocalizedString strControlKeyboard;
	public LocalizedString strControlController;
	public LocalizedString strControlSwitch;

	public LocalizedString GetStrControl()
	{
		TutorialHandler.ControlType controlType = TutorialHandler.GetControlType();
		switch (controlType)
		{
			case TutorialHandler.ControlType.KEYBOARD:
				return strControlKeyboard;
			case TutorialHandler.ControlType.CONTROLLER:
				return strControlController;
			case TutorialHandler.ControlType.SWITCH:
				return strControlSwitch;
			default:
				Debug.LogWarning("Unknown control type: " + controlType + ", using default keyboard");
				return strControlKeyboard;
		}
	}
}
