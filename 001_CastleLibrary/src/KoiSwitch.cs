/*
 * A switch that plays its sound when whacked and stays activated until Deactivate is called;
 * Update drives the shaking or idle animation from that state.
 */
using UnityEngine;

public class KoiSwitch : Whackable {
    public bool correct;
    private bool activated;

    public void Update()
    {
        // While active, ShakeRepeat is requested every frame; otherwise the animator cross-fades
        // back to Idle.
        if (activated)
        {
            GetComponentInChildren<Animator>().Play("ShakeRepeat");
        }
        else
        {
            // The fade length is 3 × deltaTime, about 0.05 at 60 frames per second.
            GetComponentInChildren<Animator>().CrossFade("Idle", 3f * Time.deltaTime);
        }
    }

    protected override bool HandleWhack(WhackType type, GameObject source)
    {
        Activate();
        GetComponentInChildren<AudioSource>().Play();
        return true;
    }

    // SETTERS AND GETTERS
    public bool Activated()
    {
        return activated;
    }

    public void Deactivate()
    {
        activated = false;
    }

    public void Activate()
    {
        activated = true;
    }
}
