/*
 * Plays the particle system at a given index, logging an error instead when the index is at or
 * past the array length.
 */
using UnityEngine;

public class PlayParticlesTarget : MonoBehaviour {
    public ParticleSystem[] arrFX;

    public void Play( int index ) {
        if(arrFX.Length <= index) {
            Debug.LogError( "PlayParticlesTarget failed: index " + index + " is higher than array length " + arrFX.Length );
            return;
        }

        arrFX[index].Play();
    }
}
