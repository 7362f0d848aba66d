/*
 * A Raise that stops every listed movement sound and particle effect on the frame its raise timer
 * finishes.
 */
using UnityEngine;
using System.Collections.Generic;

public class BigChomp : Raise {
    public List<AudioSource> movementSFX;
    public List<ParticleSystem> movementFX;

    protected void Update()
    {
        base.Update();

        // JustDeactivated is true only on the finishing frame, so each stop is issued once per
        // finish.
        if (raiseTimer.JustDeactivated ())
        {
            foreach(AudioSource src in movementSFX)
            {
                src.Stop();
            }
            foreach (ParticleSystem fx in movementFX)
            {
                fx.Stop();
            }
        }
    }
}
