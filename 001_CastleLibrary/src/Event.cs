/*
 * Base for cutscene events. ActivateEvent runs a subclass's Activate at most once until Deactivate
 * clears the flag. ActivateRegardless runs it every time and leaves the flag alone. Start copies
 * start from a parent CutsceneEventGroup when there is one.
 */
using UnityEngine;

public abstract class Event : MonoBehaviour{
	public bool autoComplete = true;
	public int start = 0;
	
	private bool activated = false;

	public void Start (){
		if(transform.parent && transform.parent.GetComponent<CutsceneEventGroup>() != null)
			start = transform.parent.GetComponent<CutsceneEventGroup>().start;
	}

	protected abstract void Activate ();
	
	public void ActivateEvent(){
		if(!activated){
			activated = true;
			Activate();
		}
	}

	public void ActivateRegardless(){
		Activate();
	}

	public virtual bool Finish(){
		return true;
	}
	public virtual void Deactivate(bool start){
		activated = false;
	}
	public bool IsActivated(){
		return activated;
	}

	public bool IsAutoComplete(){return autoComplete;}
}
