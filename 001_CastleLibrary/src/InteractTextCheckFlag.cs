/*
 * Shows text2 as the interaction text once the saved flag named flag is on, otherwise the base
 * text.
 */
using UnityEngine;
using UnityEngine.Localization;

public class InteractTextCheckFlag : InteractText {
    public LocalizedString text2;
    public string flag;

    protected override LocalizedString GetText() {
        if(GlobalHub.Instance.GetSave().GetFlag(flag).On()) {
            return text2;
        }
        return base.GetText();
    }
}
