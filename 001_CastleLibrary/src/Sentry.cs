using UnityEngine;

/// <summary>
/// Turns its head toward the player while active, in range and no cutscene is running, and fires
/// the laser once the reaction timer runs out. Out of range, the head eases back to the rest
/// target.
/// </summary>
public class Sentry : Activation
{
	public float laserScale = 4;
	public float laserXScaleActive = 20, maxDistance = 2;
	public float 
		YZ_SCALE_MAX = 4f, YZ_SCALE_FLOOR = 0.25f,
		T_BASE = 0.05f, LASER_SCALE_CURVE_EXPONENT = 1.5f,
		LASER_VOLUME_MAX = 0.5f; //Even though there's multiple calculations of laser's X-scale, it MUST be a function of t and only t for it to work properly
	public float trackSpeed = 2.5f; //actually is rotation speed - essentially the % of the distance the right is covered every second. positive & <=1!
	public float laserShrinkMultiplier = 0.9f; //how quickly the laser shrinks
	public int reactionTime = 15; //amount of time the player must be in range before the laser fires
	public int laserExtentTime = 60;

	public GameObject head, laser, laserFX, originalPlayerTrackerPosition;
	public AudioSource beginTrackingPlayerSFX, laserSFX;

	public Texture texActive, texInactive;
	public int textureIndex;

	public bool alwaysActive;

	public ToggleTrigger playerInRangeTrigger;

	private bool active;
	private bool trackingPlayerPrev, trackingPlayer;
	private bool firingLaserPrev, firingLaser;
	private Timer reactionTimer = new Timer(15), laserExtentTimer = new Timer(60);
	private Vector3 playerTracker;

	/// <summary>
	/// Activation loads state B, which sets active to false.
	/// </summary>
	public override void Activate()
	{
		LoadStateB();
	}
	protected override void LoadStateA()
	{
		active = true;

		laser.transform.localScale = new Vector3(1, 0, 0);
		playerTracker = originalPlayerTrackerPosition.transform.position;
		head.transform.LookAt(originalPlayerTrackerPosition.transform.position);

		head.GetComponent<MeshRenderer>().materials[textureIndex].mainTexture = texActive;
	}
	protected override void LoadStateB()
	{
		active = false;

		laser.transform.localScale = new Vector3(1, 0, 0);
		// The rest target drops 2 units on every call, so repeated calls lower it further each
		// time.
		originalPlayerTrackerPosition.transform.position -= new Vector3(0, 2, 0);

		head.GetComponent<MeshRenderer>().materials[textureIndex].mainTexture = texInactive;
	}

	void Awake()
	{
		// Rebuilt here so the inspector's reactionTime replaces the 15 from the field initializer.
		reactionTimer = new Timer(reactionTime);
	}

	void Update()
	{
		//if any dialog is active, then deactivate because it looks weird to have the sentry charge up while it's persistently frozen
		if (GlobalHub.Instance.CutsceneActive())
			playerInRangeTrigger.ForceDeactivate();

		//Update timers
		reactionTimer.Update();
		laserExtentTimer.Update();

		//Updates rotation...
		{
			//Encodes whether Sentry should track player or head back down into starting position (which is set by head rotation)
			trackingPlayerPrev = trackingPlayer; //use prev to detect delta
			// A running cutscene cancels tracking even while the player is in range.
			trackingPlayer = active && playerInRangeTrigger.IsTriggered() && !GlobalHub.Instance.CutsceneActive();

			//Play sound effect if just started tracking (for the relevant cutscene)
			if (trackingPlayer && !trackingPlayerPrev)
				beginTrackingPlayerSFX.Play();

			//Sets up timing and stuff for laser extending
			if (firingLaser && !firingLaserPrev)
				laserExtentTimer.Reset(laserExtentTime);

			Vector3 playerTrackerPrev = playerTracker;

			if (firingLaser)
			{
				/* Resizes the x, y, z SCALE of the laser:
				 * X: 0 => laserXScaleActive
				 * T: 500ms from activation => 0 => 500ms from activation...
				 * Y, Z: 1 => 5 => 1 
				 */

				//Size
				{
					float x = laser.transform.localScale.x / laserScale;

					float t = laserExtentTimer.GetPercent();

					//Add CLOSED or AMIABLE slopes (along with t_base)
					t = T_BASE + Mathf.Pow(t, LASER_SCALE_CURVE_EXPONENT);
					x = Mathf.Lerp(0, laserXScaleActive, t);

					//0 => YZ_SCALE_FLOOR => YZ_SCALE_MAX
					float yz;

					// The Y/Z bulge peaks at t = FLOOR. With FLOOR 0.25 and MAX 4: t=0.05 gives
					// 0.85, t=0.25 gives 4.25, just under 0.5 gives about 0.5, then yz snaps to 1.
					if (t < YZ_SCALE_FLOOR * 2)
					{
						float c = Mathf.Clamp(1 - Mathf.Abs(YZ_SCALE_FLOOR - t) / YZ_SCALE_FLOOR, 0, 1);
						yz = t + YZ_SCALE_MAX * c;
					}
					else
					{
						yz = 1;
					}

					laser.transform.localScale = laserScale * new Vector3(x, yz, yz);
					// With the defaults x starts at 20 * T_BASE = 1, already past LASER_VOLUME_MAX,
					// so the volume is 0.5 from the first frame of the extension.
					laserSFX.volume = Mathf.Clamp(x, 0, LASER_VOLUME_MAX);
				}
			}
			else
			{
				// Shrink by laserShrinkMultiplier...
				laser.transform.localScale = laserShrinkMultiplier * laser.transform.localScale;
				// Decay is geometric, 0.9 per frame, so scale and volume approach zero but never
				// reach it exactly.
				laserSFX.volume = laserShrinkMultiplier * laserSFX.volume;
			}

			//if only deactivated this frame, signal that we accidentally underfired and conduct the shrinking procedure
			firingLaserPrev = firingLaser;

			//MISC. R-ROTATION (already in the local rotation of head...)
			if (alwaysActive && active)
				firingLaser = true;
			else if (trackingPlayer && active)
			{
				// This branch never clears firingLaser, so once the laser fires it stays on until
				// tracking stops.
				if (reactionTimer.JustDeactivated())
					firingLaser = true;
				else if (!reactionTimer.Active())
					reactionTimer.Reset(reactionTime);
			}
			else
				firingLaser = false;
			laserFX.SetActive(firingLaser);

			//updating through a seperate variable so Sentry head does not jitter between its set position and its current position as it turns

			//If Sentry is in aggro mode, then have the beam track the player at a speed of trackSpeed
			//Else, track back to the original configuration

			//N.B. split and redundant for future refactoring
			if (trackingPlayer && !alwaysActive)
			{
				// Moves a trackSpeed*deltaTime fraction of the gap each frame. For example, 2.5 at
				// 60 fps covers about 4% per frame.
				playerTracker = Vector3.Lerp(playerTracker, GlobalHub.Instance.GetPlayer().transform.position, trackSpeed * Time.deltaTime);
				// Caps the tracker's movement per frame at maxDistance.
				if (Vector3.Distance(playerTracker, playerTrackerPrev) > maxDistance)
				{
					Debug.Log("Sentry at its maximum range", this);

					Vector3 tDelta = playerTracker - playerTrackerPrev;
					// Rescales the step to exactly maxDistance. The magnitude here is larger than
					// maxDistance, so it is non-zero.
					tDelta *= maxDistance / tDelta.magnitude;
					playerTracker = playerTrackerPrev + tDelta;
				}
			}
			else //not tracking
			{
				playerTracker = Vector3.Lerp(playerTracker, originalPlayerTrackerPosition.transform.position, trackSpeed * Time.deltaTime);

				//set the laser to wither instantly upon deactivation (if player yeets behind a wall, we want the sentry to instantly yeet back)
				laserExtentTimer.End();
			}

			head.transform.LookAt(playerTracker);

		} //...updates rotation
	}
}
