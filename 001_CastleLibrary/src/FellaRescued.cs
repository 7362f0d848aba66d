/*
 * Shows a rescued fella's egg texture and routes interaction. A FellaHatchable on the same object
 * takes precedence, then an InteractText, and otherwise a plain dialog using the string given
 * through SetStrInteract. EnableFromController runs on enable when enableSelf is set, or can be
 * called from outside.
 */
using UnityEngine.Localization;
using UnityEngine;

public class FellaRescued : MonoBehaviour, Interactable {
    public Texture texture;
    public string flag;
    public LocalizedString strHint;
    private LocalizedString strInteract;
    public Animator eggAnimator;
    public SkinnedMeshRenderer eggModel;
    public bool enableSelf;

    public void OnEnable() {
        if(enableSelf)
            EnableFromController();
    }

    public void Interact() {
        FellaHatchable fh = GetComponent<FellaHatchable>();
        if(fh) {
            fh.Interact();
        } else if(GetComponent<InteractText>()) {
            GetComponent<InteractText>().Interact();
        } else {          
            UIController.Instance.StartDialogPlainText(strInteract, true);
        }
    }

    public void EnableFromController() {
        if(texture == null) Debug.LogWarning("Texture is null", this);
        else if(eggModel == null) Debug.LogError("Egg model is null", this);
        eggModel.material.mainTexture = texture;
        if(!GetComponent<FellaHatchable>()) {
            // Eggs without a FellaHatchable play the peaceful idle loop.
            eggAnimator.Play("IdlePeaceful");
        }
    }

    public void SetStrInteract(LocalizedString strInteract) { this.strInteract = strInteract; }
}
