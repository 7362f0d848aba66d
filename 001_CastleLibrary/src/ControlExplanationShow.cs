/*
 * Fills a control-hint panel with a name and a control description. Open takes both strings from
 * the linked TutorialNode when one is set; otherwise it uses its own name and picks the control
 * string by TutorialHandler's current control type. ControlExplanationFlagToggle only holds a
 * flagSkill string.
 */
using UnityEngine;
using UnityEngine.Localization;
using TMPro;

public class ControlExplanationFlagToggle : MonoBehaviour {
    public string flagSkill;
}

public class ControlExplanationShow : MonoBehaviour {
    public LocalizedString strName;
    public LocalizedString strControlKeyboard;
    public LocalizedString strControlController;
    public LocalizedString strControlSwitch;

    public TutorialNode node;

    public void Open() {
        LocalizedString txtName;
        LocalizedString txtControl;
        if (node) {
            txtName = node.strName;
            txtControl = node.GetStrControl();
        } else {
            txtName = strName;
            switch (TutorialHandler.GetControlType()) {
                case TutorialHandler.ControlType.KEYBOARD:
                    txtControl = strControlKeyboard; break;
                case TutorialHandler.ControlType.CONTROLLER:
                    txtControl = strControlController; break;
                case TutorialHandler.ControlType.SWITCH:
                    txtControl = strControlSwitch; break;
                // Any other control type falls back to the keyboard text.
                default:
                    txtControl = strControlKeyboard; break;
            }
        }

        // Relies on child order: child 1 receives the name and child 2 the control text, so
        // reordering the children swaps or breaks the labels.
        transform.GetChild(1).GetComponent<TextMeshProUGUI>().SetText(txtName.GetLocalizedString());
        transform.GetChild(2).GetComponent<TextMeshProUGUI>().SetText(txtControl.GetLocalizedString());
    }
}
