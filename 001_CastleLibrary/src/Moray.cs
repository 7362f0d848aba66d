/*
 * NPC that plays its speak cutscene on interaction. It idles hungry until the PALACE_MORAY_AWAKE
 * save flag is on, and plays anim after that.
 */
using UnityEngine;
public class Moray : NPC
{
    public Cutscene speak;
    public string anim;

    public override void Interact()
    {
        GlobalHub.Instance.SetCutscene(speak);
    }

    public override void SetDefaultAnimation()
    {
        if (!GlobalHub.Instance.GetSave().GetFlag("PALACE_MORAY_AWAKE").on)
        {
            GetComponentInChildren<Animator>().Play("IdleHungry");
        }
        else
        {
            GetComponentInChildren<Animator>().Play(anim);
        }
        
    }
    public void OnEnable()
    {
        // Each enable sets hitTime to 240 and reapplies the animation based on the flag.
        hitTime = 240;
        SetDefaultAnimation();
    }

}
