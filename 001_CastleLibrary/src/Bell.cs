/*
 * Each whack tries the base cutscene step, then always plays the Ring animation and sound and
 * returns true, whatever the base decided.
 */
using UnityEngine;

public class Bell : WhackForCutscene {
    protected override bool HandleWhack(Whackable.WhackType type, GameObject source)
    {
        base.HandleWhack(type, source);
        GetComponentInChildren<Animator>().Play("Ring");
        GetComponent<AudioSource>().Play();
        return true;
    }
}
