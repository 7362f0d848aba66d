/*
 * Runs a cutscene built from its child Event objects. Awake collects the active children in order
 * and turns each start into a running total, so starts become absolute times and also set the
 * length of the duration timer. UpdateCutscene advances the timer and fires each event once its
 * start has passed. An event that is not auto-complete freezes the timer until Input reports it
 * finished. Reset rebuilds the timer and deactivates every event, and Finished reports when the
 * timer has run out.
 */
using UnityEngine;
using System.Collections.Generic;
using Cinemachine;

public class Cutscene : MonoBehaviour
{
	// Properties
	public List<NPC> npcs;
	public bool destroyOnFinish = false;

	// Events
	List<Event> events;
	Timer durationTimer;
	Event activeEvent;
	bool cont;
	int duration;
    CutsceneExtension cutsceneExtension;

    // Collect level variables
    public bool DEBUG_ACTIVE = false;
    public int delayListen = 0;
    public bool deathType = false;
    public int durationAfterFinal = 5;
	public string flag;
	public bool important = true;
	public bool interrupt = true;
	public bool flagSetting = true;

    public void Awake()
	{
		events = new List<Event> ();

		for (int i = 0; i < transform.childCount; i++)
		{
			GameObject child = transform.GetChild (i).gameObject;
			if (child.GetComponent<Event> ())
			{
				Event evt = child.GetComponent<Event>();

				if (child.activeSelf) // Allows for abandoning events if desired
				{
					events.Add (evt);
					// Starts are cumulative: children with starts 10, 0 and 20 end up at 10, 10
					// and 30, and duration becomes 30.
					duration += evt.start;
					evt.start = duration;
				}
			}
			else if (child.GetComponent<CutsceneExtension>())
			{
                if (cutsceneExtension != null)
                    Debug.LogWarning("Multiple cutscene extensions, only using last one");
				cutsceneExtension = child.GetComponent<CutsceneExtension>();
			}
		}


		// Reset needs the final duration, so it runs after the loop.
		Reset (true, true);
	}

	internal bool CheckIfAlreadyActivated()
	{
		return GlobalHub.Instance.GetSave().GetFlag(flag).On();
	}

	public void Update()
	{
		if (DEBUG_ACTIVE && GlobalHub.CheckSetting(GlobalHub.Setting.DEBUG))
		{
			DEBUG_ACTIVE = false;
			GlobalHub.Instance.SetCutscene(this);
		}
	}

	public void UpdateCutscene()
	{
		// While cont is false the counter holds still, so later events wait for the blocking one.
		if (cont)
			durationTimer.Update ();

		foreach (Event evt in events)
		{
			// Every event past its start fires in this same pass, even after an earlier one in the
			// pass has set cont to false.
			if (durationTimer.GetCounter () > evt.start && !evt.IsActivated ())
			{
				evt.ActivateEvent ();
				if (!evt.IsAutoComplete ())
				{
					activeEvent = evt;
					cont = false;
				}
			}
		}
	}

    public bool IsCurrentEventAutoComplete()
    {
        // With no blocking event yet, this counts as auto-complete.
        return !activeEvent || activeEvent.IsAutoComplete();
    }

	public bool Finished()
	{
		return !durationTimer.Active ();
	}

	public void Finish()
	{
        // Reset NPCs
        foreach (NPC npc in npcs)
        {
			npc.SetFacePlayer (false);
            npc.SetDefaultAnimation();
        }

		if (destroyOnFinish)
			Destroy (gameObject);
	}

	public void Reset(bool start, bool init = true)
	{
		// Adds durationAfterFinal after the last start: a duration of 30 with 5 gives a 35-long
		// timer.
		durationTimer = new Timer(duration + durationAfterFinal);
		durationTimer.Reset ();

		foreach (Event evt in events)
		{
			evt.Deactivate (start);
		}

		cont = true;
	}

	public void SetFlag()
	{
		// An empty flag means nothing is written to the save.
		if (flag != "")
		{
			GlobalHub.Instance.GetSave().SetFlag(flag, flagSetting);
		}
	}

	public void Input ()
	{
		// Finish reports whether the blocking event is done; false keeps the timer frozen for the
		// next Input.
		if (activeEvent)
			cont = activeEvent.Finish ();
		else
			cont = true;
	}

   public CutsceneExtension GetCutsceneExtension()
    {
        return cutsceneExtension;
    }

	// For testing
	public void EndEarly()
	{
		foreach (Event evt in events)
		{
			if (IsImportant(evt))
				evt.ActivateEvent();
		}

		// Runs after every event has been fired, so each event has acted before the timer is
		// ended.
		durationTimer.End();
	}

	private bool IsImportant(Event evt)
	{
		return true;
	}
}
