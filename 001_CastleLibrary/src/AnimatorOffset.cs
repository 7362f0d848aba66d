/*
 * On each enable, sets the Animator's Offset float to a random value around 0.5.
 */
using UnityEngine;

public class AnimatorOffset : MonoBehaviour {

	public float range = 0.2f;
	
	void OnEnable() {
		// Random.value spans 0 to 1, so a range of 0.2 gives 0.3 to 0.7.
		float start = 0.5f + range - Random.value * range * 2;
        GetComponent<Animator>().SetFloat("Offset", start);
	}
}
