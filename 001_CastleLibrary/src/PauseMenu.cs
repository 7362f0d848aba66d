/*
 * Pause screen that, after the base menu opens, fills in the current world name, the save's counts
 * of three collectible types and a reminder shown only when Sage.HasSkill() is true.
 */
using TMPro;
using UnityEngine;

public class PauseMenu : Menu
{
	//References
	public TextMeshProUGUI worldName;
	public TextMeshProUGUI totalFellas;
	public TextMeshProUGUI totalNotes;
	public TextMeshProUGUI totalGratitude;
	public GameObject sageReminder;

	public override void Open()
	{
		base.Open();

		worldName.text = GlobalHub.Instance.GetWorld().displayName.GetLocalizedString();
		totalFellas.text = "" + GlobalHub.Instance.GetSave().GetCollectible(Collectible.CollectibleType.FELLA);
		totalNotes.text = "" + GlobalHub.Instance.GetSave().GetCollectible(Collectible.CollectibleType.NOTE);
		totalGratitude.text = "" + GlobalHub.Instance.GetSave().GetCollectible(Collectible.CollectibleType.GRATITUDE);
		sageReminder.SetActive(Sage.HasSkill());
	}
}
