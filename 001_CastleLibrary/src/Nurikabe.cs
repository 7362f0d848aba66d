/*
 * Interacting starts speakOn through GlobalHub when the saved flag named flag is on, and speakOff
 * otherwise.
 */
using UnityEngine;
using UnityEngine.Localization;

public class Nurikabe : MonoBehaviour, Interactable {
    public LocalizedString text;
    public string flag;

    public Cutscene speakOff;
    public Cutscene speakOn;

    public void Interact() {
        if(GlobalHub.Instance.GetSave().GetFlag(flag).On()) {
            GlobalHub.Instance.SetCutscene(speakOn);
        } else {
            GlobalHub.Instance.SetCutscene(speakOff);
        }
    }
}
