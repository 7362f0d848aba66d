/*
 * Starts the tutorial of its type through TutorialHandler when triggered; when it may trigger is
 * left to OnceTrigger.
 */
using UnityEngine;

public class TutorialTrigger : OnceTrigger
{
	public TutorialNode.TutorialType type;

	protected override void OnTrigger()
	{
		Debug.Log("Activated tutorial " + type);
		TutorialHandler.Instance.StartTutorial(type);
	}

	protected override bool CanTrigger(Collider collision)
	{
		return base.CanTrigger(collision);
	}
}
