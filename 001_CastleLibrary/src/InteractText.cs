using UnityEngine;
using UnityEngine.Localization;

/// <summary>
/// Shows a line of plain text when the player interacts.
/// </summary>
public class InteractText : MonoBehaviour, Interactable {
    public LocalizedString text;

    protected virtual LocalizedString GetText() {
        return text;
    }

    public void Interact() {
        UIController.Instance.StartDialogPlainText(GetText());
    }
}
