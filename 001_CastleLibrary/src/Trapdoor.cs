/*
 * The first touch while activateOnTouch is set eases the door once from its placed rotation to
 * openRotation. It never closes again.
 */
using UnityEngine;

public class Trapdoor : Moving
{
	public Quaternion openRotation;
	public bool activateOnTouch = true;

	private Quaternion closedRotation;
	private bool opened = false;
	private Timer openTimer = new Timer(35);

	public AudioSource sfx;

	public void Start()
	{
		base.Start();
		// The open animation lerps from this pose, so it must be read in Start before any
		// rotation.
		closedRotation = transform.localRotation;
	}

	void Update()
	{
		base.Update();

		openTimer.Update();
		if (opened && openTimer.Active())
		{
			float t = CastleLibrary.EaseInAndOut(openTimer.GetPercent());
			transform.localRotation = Quaternion.Lerp(closedRotation, openRotation, t);
		}
	}

	protected override void UpdateChangeInPosition()
	{
		//no need to update change in position due to irrelevance of Rotate to this script
	}

	public override void Touch()
	{
		// The opened flag blocks any later touch from restarting the swing or replaying the sound.
		if (!opened && activateOnTouch)
		{
			opened = true;
			openTimer.Reset();

			sfx.Play();
		}
	}
}
