using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Event that fires and deactivates every Event below it together, so several actions share one
/// slot in a cutscene.
/// </summary>
public class CutsceneEventGroup : Event {

	List<Event> evts = new List<Event>();

	public void Start()
    {
		// GetComponentsInChildren includes this object's own Event, hence the self check.
		foreach (Event e in GetComponentsInChildren<Event> ())
			if (e != this)
				evts.Add (e);
    }

	protected override void Activate()
    {
		foreach (Event e in evts)
			e.ActivateEvent();
    }

	public override void Deactivate(bool start)
    {
		// The group is reset first, then each member with the same start flag.
		base.Deactivate (start);

		foreach(Event e in evts)
			e.Deactivate(start);
    }
}
