using UnityEngine;

/// <summary>
/// Asks UIController to show the world title on activation.
/// </summary>
public class CutsceneShowTitleEvent : Event {

	protected override void Activate()
    {
        UIController.Instance.ShowWorldTitle();
    }
}
