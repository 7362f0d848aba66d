/*
 * On interact, it clears the first set mimic key flag, checking keys 0, 1 and 2, and plays the
 * opening cutscene. Only one key is used per interaction, and with no key it plays the inspect
 * cutscene.
 */
using UnityEngine;

public class EarthDoor : MonoBehaviour, Interactable {
	public Cutscene inspectCutscene;
	public Cutscene openCutscene;

    public void Interact(){
		for(int i = 0; i <= 2; i++){
			string key = "ITEM_MIMIC_KEY"+i;
			if(GlobalHub.Instance.GetSave().GetFlag(key).On()){
				GlobalHub.Instance.GetSave().SetFlag(key, false);
				GlobalHub.Instance.SetCutscene(openCutscene);
				return;
			}
		}

		GlobalHub.Instance.SetCutscene(inspectCutscene);
    }	
}
