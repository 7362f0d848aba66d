/*
 * Plays the AudioSource on this same object once, at Start.
 */
using UnityEngine;

public class PlaySFXOnCreation : MonoBehaviour
{
    void Start()
    {
        GetComponent<AudioSource>().Play();
    }
}
