using UnityEngine.Localization;
using UnityEngine;

/**
 * a script to assist with managing a dialog.
 */

public class DialogSetting : MonoBehaviour {
	// sorry for the terrible convention "speakerName", the formatter deletes the speaker field from the dialog in the scene and I dont know how to make it stop
	public LocalizedString speakerName;
	// color of bg of textbox
	public Color32 color = new Color32(24, 12, 24, 255);
	public float pitch = 1.0f;
	public bool isVillain = false;

	/// <summary>
	/// Returns a component built with new rather than AddComponent, so it is not attached to any
	/// GameObject; only its field defaults are meant to be read.
	/// </summary>
	public static DialogSetting Default(){
		return new DialogSetting();
	}
}
