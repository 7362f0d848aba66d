/*
 * Cutscene event that feeds a hatched fella ten notes, or the saved note count if fewer. Once the
 * fella is fed, it plays a follow-up cutscene, sets the fed and gratitude flags, grants one
 * gratitude and ends the fella's hunger.
 */
using UnityEngine;

public class CutsceneFeedEvent : Event {
	public FellaHatched fh;
	public Cutscene fedCutscene;
	private readonly int AMOUNT_FED_BASE = 10;

	protected override void Activate() {
		int amt = AMOUNT_FED_BASE;
		int notes = GlobalHub.Instance.GetSave().GetCollectible(Collectible.CollectibleType.NOTE);
		if(amt > notes)
			amt = notes;
		fh.Feed(amt);
		if(fh.IsFed()){
			GlobalHub.Instance.SetCutscene(fedCutscene);
			GlobalHub.Instance.GetSave().SetFlag(fh.flag+FellaHatched.fed, true);
			GlobalHub.Instance.GetSave().SetFlag(fh.gratitudeFlag, true);
			GlobalHub.Instance.Collect(1, Collectible.CollectibleType.GRATITUDE);
			fh.StopBeingHungry();
		}
	}
}
