/*
 * Picks a cutscene from the whack: a thrown Seed gets eatSeed, any other thrown object gets
 * reject, and every other whack type gets complain.
 */
using UnityEngine;

public class MorayHead : Whackable {
    public Cutscene complain;
    public Cutscene eatSeed;
    public Cutscene reject;

    protected override bool HandleWhack(WhackType type, GameObject source)
    {
        if (type == WhackType.THROW)
        {
            // Thrown whacks expect a non-null source object.
            if (source.GetComponent<Seed>() != null)
            {
                GlobalHub.Instance.SetCutscene(eatSeed);
            }
            else
            {
                GlobalHub.Instance.SetCutscene(reject);
            }
        }
        else
        {
            GlobalHub.Instance.SetCutscene(complain);
        }
        return false; // Don't cause hitlag, etc
    }
}
