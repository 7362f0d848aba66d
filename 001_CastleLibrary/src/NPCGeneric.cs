/*
 * NPC with two dialogs and two animations, picking dialog1 and anim1 until flagSpoken is on in the
 * save, and dialog2 and anim2 after that.
 */
using UnityEngine;
public class NPCGeneric : NPC
{
    public Cutscene dialog1;
    public Cutscene dialog2;
    public string flagSpoken;
    public bool turnFlagSpokenOn = true;
    public string anim1, anim2;
    public override void Interact()
    {
        if (GlobalHub.Instance.GetSave().GetFlag(flagSpoken).On())
        {
            GlobalHub.Instance.SetCutscene(dialog2);
        }
        else
        {
            // When turnFlagSpokenOn is false the flag is never set here, so dialog1 repeats until
            // some other code sets it.
            if (turnFlagSpokenOn)
            {
                // The flag is set before the cutscene starts, so the next interaction uses
                // dialog2.
                GlobalHub.Instance.GetSave().SetFlag(flagSpoken, true);
            }
            GlobalHub.Instance.SetCutscene(dialog1);
        }
    }
    public override void SetDefaultAnimation()
    {
        Animator animator = GetComponentInChildren<Animator>();
        if (!animator)
        {
            // With no animator, there is no animation to set.
            return;
        }
        string anim;
        if (GlobalHub.Instance.GetSave().GetFlag(flagSpoken).On())
        {
            anim = anim2;
        }
        else
        {
            anim = anim1;
        }
        animator.Play(anim);
    }
}
