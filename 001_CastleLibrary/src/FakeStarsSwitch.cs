/*
 * Pressure switch that does nothing on trigger. While active, it spins the fake stars about their
 * local z axis by speed degrees per second.
 */
using UnityEngine;

public class FakeStarsSwitch : PressureSwitch {
	public GameObject fakeStars;
	public float speed = 40f;
	readonly Vector3 axis = new Vector3(0, 0, 1);

	protected override void OnTrigger(){}

    protected override void UpdateActive() {
		fakeStars.transform.Rotate(axis, speed * Time.deltaTime);
	}
}
