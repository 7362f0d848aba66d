/*
 * Cutscene event that starts its sibling Dialog. Its Finish advances the dialog through
 * UIController, and the result tells the cutscene whether to resume. Deactivating it outside a
 * start reset closes the dialog.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class DialogEvent : Event {
	private Dialog dialog;

	public void Start()
	{
        base.Start();

        // Read in Start, so the Dialog must be on the same object before this event is activated.
        dialog = GetComponent<Dialog>();
	}

	protected override void Activate()
	{
		dialog.Activate(autoComplete);
	}

	public override void Deactivate(bool start)
	{
		base.Deactivate(start);

		// A reset with start true skips DialogFinish, so no dialog is closed during that reset.
		if (!start)
			UIController.Instance.DialogFinish();
	}

	public override bool Finish()
	{
		return UIController.Instance.AdvanceDialog();
	}
}
