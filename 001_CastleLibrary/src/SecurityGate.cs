/*
 * Mirrors a trigger every frame: while it is triggered, the eyes' Rotate component runs and the
 * sound loops without restarting; otherwise rotation is disabled and the sound stops.
 */
using UnityEngine;

public class SecurityGate : MonoBehaviour
{
    public Rotate eyes;
    public AudioSource sfx;
    public Trigger trigger;

    void Update()
    {
        bool flag = trigger.IsTriggered();
        eyes.enabled = flag;
        if (flag)
        {
            if (!sfx.isPlaying)
            {
                sfx.Play();
            }
        }
        else
        {
            sfx.Stop();
        }
    }
}
