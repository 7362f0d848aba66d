using UnityEngine;

/// <summary>
/// Moves toToss from start to finish along a sine arc over duration frames, then either destroys it
/// after destroyTime or leaves it at the finish.
/// </summary>
public class Toss : Activation{
	// object to toss
	public GameObject landPrefab, toToss;
	// two gameobjects representing a start and finish location to move between. Leave start null to generate one from the toToss object
	public Transform start, finish;
	// how high above the end-to-end line to go
	public float arcHeight;
	// duration of toss in frames
	public int duration;
	// sound that plays on activation
	public AudioSource sound;
	// turn to true to destroy the object after it lands
	public bool destroyOnFinish;
	// turn to true to disable parenting the toss object upon triggering
	public bool nullParent;
	// turn to true to parent the toss object on its completion to the finish
	public bool setFinishAsParent;
	// time after arriving at destination to despawn. Has no effect if destoryOnFinish is false
	public int destroyTime;
	
	private Timer dur, durDestroy;
	private bool finished;

	// this is to generate a start transform at the target object to toss if one isnt provided
	public void Start (){
		if(start == null){
			GameObject gObj = new GameObject("TossStartGenerated");
			// Instantiates a copy of gObj, so the GameObject created just above stays in the scene
			// as well.
			start = Instantiate(gObj, toToss.transform.position, Quaternion.identity).transform;
			start.SetParent(null);
		}
	}

	public override void Activate(){

		// Timers are rebuilt on each activation, so changing duration or destroyTime in the
		// inspector takes effect on the next toss.
		dur = new Timer(duration);
		durDestroy = new Timer(destroyTime);

		dur.Reset();
		// The destroy timer waits, ended, until landing resets it.
		durDestroy.End();
		
		activated = true;
		
		if(sound != null)
			sound.Play();

		if(nullParent)
			toToss.transform.parent = null;
	}

	private void Update(){
		// Stops moving once toToss has been destroyed elsewhere; an unset timer would otherwise
		// fail here.
		if(activated && toToss){
			dur.Update();
			durDestroy.Update();
			// whern done, once
			if(!dur.Active() && !finished){
				// spawn a land particle if it exists
				if(landPrefab != null){
					Instantiate(landPrefab, toToss.transform.position, toToss.transform.rotation).transform.SetParent(null);
				}
				// destroy if necessary
				if(destroyOnFinish){
					durDestroy.Reset();
					finished = true;
					// else make the end the new parent, and destroy the script
				}else{
					if(setFinishAsParent)
						toToss.transform.SetParent(finish);
					Destroy(this.gameObject);
				}
			}
			
			// compute percent complete
			float percentComplete = dur.GetPercent();
			// Clamped so the object rests exactly on finish after the timer ends instead of
			// overshooting.
			if(percentComplete > 1f) percentComplete = 1f;
			// compute overall position with the vertical shift
			Vector3 pos = Vector3.Lerp(start.transform.position, finish.transform.position, percentComplete);
			// The sine term is 0 at both ends and arcHeight at the midpoint, for example 0.5 gives
			// 1 times arcHeight.
			pos += Mathf.Sin(percentComplete * Mathf.PI) * new Vector3(0, arcHeight, 0);
			// update position
			toToss.transform.position = pos;
			// if destroying and the destroy timer is up
			if(!durDestroy.Active() && finished && destroyOnFinish){
				// destory the tossed object and the toss script
				Destroy(toToss.gameObject);
				Destroy(this.gameObject);
			}
		}
	}

	protected override void LoadStateA () {}
	protected override void LoadStateB () {}
}
