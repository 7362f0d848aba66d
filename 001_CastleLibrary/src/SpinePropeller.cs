/*
 * Replays the attached sound whenever a repeating timer expires; offset presets the counter so
 * propellers start out of step.
 */
using UnityEngine;

public class SpinePropeller : MonoBehaviour
{
	private Timer soundTimer;
	public int offset, time = 60;

	void Start()
	{
		soundTimer = new Timer(time);
		soundTimer.SetCounter(offset);
	}

	void Update()
	{
		soundTimer.Update();
		if (!soundTimer.Active())
		{
			soundTimer.Reset();
			GetComponent<AudioSource>().Play();
		}
	}
}
