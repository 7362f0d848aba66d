using UnityEngine;

/**
 * an interactable object that triggers a cutscene when interacted with
 */
public class InteractCutscene : MonoBehaviour, Interactable {
	public Cutscene cutscene;


	// the logic is inherited from the interactable interface, and is effectivly just globalhub.setcutscene
    public void Interact(){ 
	    // Forwards to the global hub, so a null cutscene field is passed on unchecked.
	    GlobalHub.Instance.SetCutscene(cutscene);
    }
}
