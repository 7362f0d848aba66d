/*
 * Applies the public speed value to the attached Animator once, at Start.
 */
using UnityEngine;

public class SetAnimatorSpeed : MonoBehaviour {
	private void Start () {
		this.GetComponent<Animator>().speed = this.speed;
	}
	public float speed = 1;
}
