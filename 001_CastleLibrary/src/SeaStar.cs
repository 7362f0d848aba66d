/*
 * Judges the tentacle puzzle. Check runs after each accepted tentacle whack and plays the hit
 * sound. Once every child SeastarTentacle is curled, it plays the success cutscene, calls Success
 * on each tentacle, and refuses further checks.
 */
using UnityEngine;

public class Seastar : MonoBehaviour
{
    public Cutscene successCutscene;
    public AudioGroup hitSFX;

    private SeastarTentacle[] tentacles;
    private bool succeeded;

    public void Awake()
    {
        // Passing true includes inactive children.
        tentacles = GetComponentsInChildren<SeastarTentacle>(true);
    }

    public void Check()
    {
        if(succeeded)
        {
            Debug.LogWarning("Check called on Seastar after it's been successful", this);
            return;
        }

        // With no tentacles the check succeeds straight away.
        bool success = true;
        foreach (SeastarTentacle t in tentacles)
        {
            if (!t.IsCurled())
            {
                success = false;
            }
        }

        hitSFX.Play();
        if (success)
        {
            GlobalHub.Instance.SetCutscene(successCutscene);
            succeeded = true;

            foreach (SeastarTentacle t in tentacles)
            {
                t.Success();
            }
        }
    }
}
