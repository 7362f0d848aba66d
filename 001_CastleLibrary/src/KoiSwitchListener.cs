/*
 * Watches every KoiSwitch found at start and judges them once three or more are on. If each active
 * switch is correct, it plays the success cutscene and turns on all switches, and from then on
 * Update does nothing. Otherwise it turns the active switches off and plays the failure cutscene.
 * Success already counts as reached at start if the success cutscene was activated before.
 */
using UnityEngine;

public class KoiSwitchListener : MonoBehaviour
{
    KoiSwitch[] switches;
    public Cutscene successCutscene;
    public Cutscene failureCutscene;
    bool success;

    // Start is called before the first frame update
    void Start()
    {
        switches = FindObjectsOfType<KoiSwitch>();
        // This prevents a bug with this cutscene
        success = successCutscene.CheckIfAlreadyActivated();
    }

    // Update is called once per frame
    void Update()
    {
        if (success) return;

        int activated = 0;
        foreach(KoiSwitch switch_ in switches)
        {
            if (switch_.Activated())
                activated++;
        }
        if (activated >= 3)
        {
            bool corr = true;
            foreach (KoiSwitch switch_ in switches)
            {
                if (switch_.Activated())
                {
                    if(!switch_.correct)
                        corr = false;
                }
            }

            if(corr)
            {
                success = true;
                GlobalHub.Instance.SetCutscene(successCutscene);
                foreach (KoiSwitch switch_ in switches)
                {
                    switch_.Activate();
                }
            }
            else
            {
                foreach (KoiSwitch switch_ in switches)
                {
                    if (switch_.Activated())
                        switch_.Deactivate();
                }
                GlobalHub.Instance.SetCutscene(failureCutscene);
            }
        }
    }
}
