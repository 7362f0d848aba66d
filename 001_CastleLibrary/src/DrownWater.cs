using UnityEngine;
using UnityEngine.Localization;

/// <summary>
/// Underwater timer that warns at set progress points and drowns the player when it runs out.
/// Activation turns the warnings and the kill off.
/// </summary>
public class DrownWater : Activation {
	public LocalizedString msg0, msg1, msg2, msg3;
	public float minutes = 3, tintMod = 1.5f, hurtPercent = 0.05f;
	
	/// <summary>
	/// Placeholder only; OnEnable replaces it with a length scaled by minutes and the mode
	/// modifier.
	/// </summary>
	private Timer drownTimer = new Timer(3600);
	private bool shownMsg0 = false, shownMsg1 = false, shownMsg2 = false, shownMsg3 = false;
	
	private void OnEnable(){
		Reset();
	}

	private void Update(){
		// player is underwater
		bool drown = GlobalHub.Instance.GetPlayer().IsUnderwater();
		
		// if a cutscene is running, the timer does not increment
		if(!GlobalHub.Instance.CutsceneActive()){
			// During a cutscene the timer neither advances nor resets, even if the player
			// surfaces.
			if(drown){
				drownTimer.Update();
			}else{
				Reset();
			}
		}
		
		// if player is not in the water, display no messages
		if(!drown || activated) return;
		
		// percnet of timer done
		float percent = drownTimer.GetPercent();
		// initial message
		if(percent > 0.05f && !shownMsg0){
			shownMsg0 = true;
			UIController.Instance.StartDialogPlainText(msg0);
		}
		// faint message
		if(percent > 0.25f && !shownMsg1){
			shownMsg1 = true;
			UIController.Instance.StartDialogPlainText(msg1);
		}
		// low message
		if(percent > 0.55f && !shownMsg2){
			shownMsg2 = true;
			UIController.Instance.StartDialogPlainText(msg2);
		}
		// must breathe message and sound effect
		if(percent > 0.85f && !shownMsg3){
			shownMsg3 = true;
			UIController.Instance.StartDialogPlainText(msg3);
			StockSFX.Instance.jingleHorror.Play();
		}
		//kill the player
		if(!drownTimer.Active()){
			GlobalHub.Instance.player.Die(Kill.KillType.DROWN);
			Reset();
		}
	}

	// get the amount to tint the water by
	public float GetProgression(){
		// With this save flag on, the water gets no tint no matter how far the timer has run.
		if(GlobalHub.Instance.GetSave().GetFlag("FELLA_GALLERY1").On()) return 0;
		return tintMod * drownTimer.GetPercent();
	}

	# region reset
	// reset the timer
	public void Reset(){
		// 3600 frames is one minute at 60 fps; for example 3 minutes with a modifier of 1 gives
		// 10800. Requires a ModeMod on this object.
		drownTimer = new Timer((int)(3600 * minutes * GetComponent<ModeMod>().GetMod()));
		drownTimer.Reset();
		drownTimer.SetCounter(1f);
		shownMsg0 = false;
		shownMsg1 = false;
		shownMsg2 = false;
		shownMsg3 = false;
	}
	
	// player got attacked, move the timer forward based on a percentage of its length
	public void Hurt(){
		// Each hit adds hurtPercent of the full length, for example 5% of 10800 is 540 frames.
		drownTimer.SetCounter(drownTimer.GetCounter() + drownTimer.GetMax() * hurtPercent);
	}
	#endregion
	
	#region save stuff
	public override void Activate () {
		activated = true;
	}

	protected override void LoadStateA() {
		activated = false;
	}

	protected override void LoadStateB() {
		activated = true;
	}
	#endregion
}
