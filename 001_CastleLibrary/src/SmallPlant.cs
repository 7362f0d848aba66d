/*
 * Squashes the first child wide and flat while triggered, eases it back to normal size on exit,
 * and plays any attached sound on both changes.
 */
using UnityEngine;

public class SmallPlant : ToggleTrigger
{
	private Vector3 scale = new Vector3(1, 1, 1);

	public void Update()
	{
		transform.GetChild(0).transform.localScale = Vector3.Lerp(transform.GetChild(0).transform.localScale, scale, 10 * Time.deltaTime);
	}

	protected override void OnTrigger()
	{
		scale = new Vector3(1.5f, 1.5f, 0.125f);
		if (GetComponent<AudioSource>())
			GetComponent<AudioSource>().Play();
	}
	protected override void OnTriggerExit()
	{
		scale = new Vector3(1, 1, 1);
		if (GetComponent<AudioSource>())
			GetComponent<AudioSource>().Play();
	}
}
