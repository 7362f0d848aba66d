using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization;

// the controller for the fellas in the nest. Controls thought cloud behavior, enables and disables individual fellas, sets the interact text
public class FellaController : MonoBehaviour {
	public GameObject nest, thoughtCloud;
	public List<FellaRescued> fellas;
	public LocalizedString strInteractDefault, strInteractComplete;

	/// <summary>
	/// Recomputed on every enable so the nest matches the current save.
	/// </summary>
	private void OnEnable(){
		// count how many fellas are free
		int count = 0;
		// this fella has not been hatched
		FellaRescued missing = null;
		//foreach fella
		foreach(FellaRescued fella in fellas){
			//fella is hatched
			if(IsFellaRescued(fella)){
				fella.gameObject.SetActive(true);
				fella.EnableFromController();
				count++;
			//fella is not
			}else{
				fella.gameObject.SetActive(false);
				// If several fellas are missing, this keeps the last one in list order, and its
				// hint is the one shown.
				missing = fella;
			}
		}

		// initialize logic variables with default, shut off clouds
		LocalizedString hint = strInteractDefault;
		bool thought = false;

		// if all fellas, all done
		if(count == 4){
			hint = strInteractComplete;
		// if some are missing, give hint to the last missing one
		}else if(count >= 2){
			// Logs but does not return, so a null here would still throw on the next line.
			if(missing == null) Debug.LogError("Fella is missing from nest but was not found in foreach loop", this);
			hint = missing.strHint;
			thought = true;
		// else give default
		}else{
			hint = strInteractDefault;
		}
		
		// set all interacts with the state computed
		foreach(FellaRescued fella in fellas){
			fella.SetStrInteract(hint);
		}

		// enable all objects as needed
		nest.SetActive(count > 0);
		thoughtCloud.SetActive(thought);
	}

	private bool IsFellaRescued(FellaRescued fella){
		return GlobalHub.Instance.GetSave().GetFlag(fella.flag).on;
	}
}
