using UnityEngine;

/// <summary>
/// Steps a UI hand by a fixed angle each time the timer runs out, rather than turning it smoothly.
/// </summary>
public class ClockHand : MonoBehaviour
{
	private Timer timer = new Timer(10);

	public float speed = 18f;

	public float time = 10f;

	private void Start()
	{
		timer.Reset(time);
	}

	private void Update()
	{
		timer.Update();
		if (timer.Active())
		{
			return;
		}
		Vector3 eulerAngles = GetComponent<RectTransform>().localRotation.eulerAngles;
		// With the defaults this is 18 degrees every 10 ticks, so a full turn takes 20 steps
		// (200 ticks).
		eulerAngles.z += speed;
		GetComponent<RectTransform>().localRotation = Quaternion.Euler(eulerAngles);
		timer.Reset(time);
	}
}
