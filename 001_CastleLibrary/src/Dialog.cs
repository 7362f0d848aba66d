using UnityEngine;
using System;
using UnityEngine.Localization;

public class Dialog : MonoBehaviour
{
    /// <summary>
    /// Text.
    /// </summary>
    public LocalizedString text;

    /// <summary>
    /// Voice that accompanies the text.
    /// </summary>
    public AudioSource voice;

    /// <summary>
    /// NPCs that are the parent.
    /// </summary>
    public NPC owner;

    /// <summary>
    /// Animation that belongs to the NPC.
    /// </summary>
    public string anim;

    /// <summary>
    /// Specific setting, left blank for default.
    /// </summary>
    public DialogSetting setting;

    /// <summary>
    /// Whether the dialog will autocomplete.
    /// </summary>
    public bool autoComplete;

    public void Activate(bool autoComplete)
    {
        // Stored so the UI can read it after StartDialog.
        this.autoComplete = autoComplete;

        // Voice and animation play only if the UI accepted the dialogue.
        if (UIController.Instance.StartDialog(this))
        {
            if (voice != null)
                voice.Play();

            // A null or empty animation name leaves the NPC's animation unchanged.
            if (owner != null && anim != null && anim != "")
                owner.PlayAnimation(anim);
        }
    }

    public string GetText()
    {
        // Localisation errors are logged and shown as "...", so the dialogue still opens.
        try
        {
            return text.GetLocalizedString();
        }
        catch(Exception e)
        {
            Debug.LogError("Error: " + e.ToString(), this);
            return "...";
        }
    }

    public DialogSetting GetSetting()
    {
        // A null setting falls back to the default setting.
        if (setting == null)
            return DialogSetting.Default();
        return setting;
    }

    /// <summary>
    /// Copies everything except autoComplete, which Activate sets.
    /// </summary>
    internal void Set(Dialog dialog)
    {
        this.text = dialog.text;
        this.voice = dialog.voice;
        this.owner = dialog.owner;
        this.anim = dialog.anim;
        this.setting = dialog.setting;
    }
}
