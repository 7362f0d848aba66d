/*
 * Cutscene event that plays a named animator state, either at once or blended through CrossFade
 * using crossFadeTime.
 */
using UnityEngine;

public class SetAnimationEvent : Event {
	public Animator animator;
	public string anim = "TODO CHANGE";
	public bool crossFade = false;
	public float crossFadeTime = 1f;

	protected override void Activate() {
		if(crossFade)
			animator.CrossFade(anim, crossFadeTime);
		else
			animator.Play(anim);
	}

}
