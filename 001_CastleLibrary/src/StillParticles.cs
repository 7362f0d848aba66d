/*
 * Pauses this object's particle system each time it is enabled.
 */
using UnityEngine;

public class StillParticles : MonoBehaviour {
	public void OnEnable(){
		GetComponent<ParticleSystem>().Pause();
	}
}
