/*
 * Plays the first ParticleSystem found on this object or its children.
 */
using UnityEngine;

public class PlayParticles : MonoBehaviour {
	public void Play(){
		GetComponentInChildren<ParticleSystem>().Play();
	}
}
