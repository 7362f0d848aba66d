using UnityEngine;

public class Swing : Moving
{
	public float speed = 24, maxRotation = 15;
	public Vector3 axis = Vector3.up;

	private Quaternion angleA, angleB;

	protected override void UpdateChangeInPosition()
	{
		//no need to update change in position due to irrelevance of Rotate to this script
	}

	// Start is called before the first frame update
	void Start()
	{
		// Called explicitly because this Start hides the base method.
		base.Start();

		// The two ends are ±maxRotation degrees about axis, relative to the starting rotation.
		angleA = transform.localRotation * Quaternion.Euler(axis * maxRotation);
		angleB = transform.localRotation * Quaternion.Euler(axis * -maxRotation);
	}

	void Update()
	{
		//Must loop from 0 => 1 => 0 => 1... forever.
		float pingPongPeriod = Mathf.Abs(1 - speed * Time.time % 2);

		transform.localRotation = Quaternion.Lerp(angleA, angleB, pingPongPeriod);
	}
}
