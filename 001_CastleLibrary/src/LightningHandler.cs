/*
 * Runs a repeating lightning cycle of interv counts at a random rate and exposes a flash value
 * through GetTransition for other components to read; each cycle plays the particles and thunder
 * once.
 */
using UnityEngine;

public class LightningHandler : MonoBehaviour
{
    bool canSpark = true;
    public ParticleSystem particles;
    public float interv = 380;
    public float percentIncreaseMAX = 1;

    Timer lightningTimer = new Timer(1);
    float multNow = 1;
 
    const float dur = 100;
    float transition;

    private void Update()
    {
        lightningTimer.Update(multNow);
        if (!lightningTimer.Active())
        {
            lightningTimer.Reset(interv);
            // This multiplier is passed to the timer's Update, and it ranges from 1 to 1 +
            // percentIncreaseMAX for the cycle.
            multNow = 1 + (percentIncreaseMAX * Random.value);
            canSpark = true;
        }

        // With interv 380 and dur 100, counter 180 gives 1 (doubled to 2), falling to 0 at 280;
        // below 180 the value passes 1 and is zeroed.
        transition = Mathf.Max(0, ((interv - dur) - lightningTimer.GetCounter()) / dur);
        if (transition > 1.0f)
        {
            transition = 0;
        } else
        {
            transition *= 2.0f;
            // Values clamped to 0 also reach this branch, so the single spark per cycle fires on
            // the first such frame; pitch is random between 0.9 and 1.1.
            if (!particles.isPlaying && canSpark)
            {
                particles.Play();
                GetComponent<AudioSource>().pitch = (Random.value / 5) + 0.9f;
                GetComponent<AudioSource>().Play();
                canSpark = false;
            }
        }
    }

    public float GetTransition()
    {
        return transition;
    }
}
