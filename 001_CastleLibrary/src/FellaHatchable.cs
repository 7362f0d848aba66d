/*
 * Unhatched egg NPC. Interacting plays the unhatched cutscene, and a cry sound plays each time the
 * cry timer runs out. Any whack plays the hatch cutscene, hatches the linked FellaHatched and
 * destroys the egg.
 */
using UnityEngine;

// an egg that hatches, also plays cries while unhatched
public class FellaHatchable : NPC {
	public Cutscene unhatchedCutscene;
	public Cutscene hatchCutscene;
	private Timer timerCry = new Timer(60);
	public Animator eggAnimator;
	public FellaHatched fh;
	public AudioGroup sfxCry;

	// hatching logic on whack
	protected override bool HandleWhack(Whackable.WhackType type, GameObject source){
		// Unparenting first keeps the hatch cutscene from being destroyed along with the egg
		// object below.
		hatchCutscene.transform.parent = null;
		GlobalHub.Instance.SetCutscene(hatchCutscene);
		StockSFX.Instance.jingleGood.Play();
		fh.Hatch();
		Object.Destroy(this.gameObject);
		return true;
	}

	// play the cry sound periodically
	public new void Update() {
		base.Update();
		timerCry.Update();
		// Resetting on expiry makes the cry repeat every time the timer runs out.
		if(!timerCry.Active()){
			timerCry.Reset();
			sfxCry.Play();
		}
	}

	public override void Interact() {
		GlobalHub.Instance.SetCutscene(unhatchedCutscene);
	}

	public void OnEnable() {
		eggAnimator.Play("Idle2");
		GetComponent<FellaRescued>().EnableFromController();
	}

	public override void SetDefaultAnimation() {
		eggAnimator.Play("Idle2");
	}
}
