/*
 * Base page: Open shows each skill toggle only when its skill flag is set in the save and opens
 * every ControlExplanationShow, while PageUpdate does nothing here.
 */
using TMPro;
using UnityEngine;

public class Page : MonoBehaviour
{
	public virtual void Open()
	{
		//Handles skill flag checks
		ControlExplanationFlagToggle[] toggles = GetComponentsInChildren<ControlExplanationFlagToggle>(true);
		foreach (ControlExplanationFlagToggle toggle in toggles)
		{
			Flag flag = GlobalHub.Instance.GetSave().GetFlag(toggle.flagSkill);
			toggle.gameObject.SetActive(flag.On());
		}

		//Handles force showing explanation
		ControlExplanationShow[] controlMessages = GetComponentsInChildren<ControlExplanationShow>(true);
		foreach (ControlExplanationShow controlMessage in controlMessages)
		{
			controlMessage.Open();
		}
	}

	public virtual void PageUpdate()
	{
		
	}
}
