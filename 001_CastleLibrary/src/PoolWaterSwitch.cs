using System.Collections.Generic;
using UnityEngine;

public class PoolWaterSwitch : Switch
{
    //This switch activates water, and in some cases, activates the water that raises when the pool is drained.
    public List<GameObject> appear;
    public List<Raise> raises;
    public Cutscene cutscene;

    protected override void OnTrigger()
    {
        // Raises first, then hidden objects appear, then the cutscene. Objects are only shown
        // here, never hidden.
        foreach (Raise r in raises)
        {
            r.Activate();
        }

        foreach (GameObject g in appear)
        {
            g.SetActive(true);
        }
        GlobalHub.Instance.SetCutscene(cutscene);
    }
}
