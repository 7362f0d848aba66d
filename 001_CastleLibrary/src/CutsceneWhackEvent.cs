/*
 * Whacks every Whackable on the target's object with the cutscene type, enabling any disabled ones
 * first.
 */
using UnityEngine;

public class CutsceneWhackEvent : Event {
    public Whackable toWhack;

    protected override void Activate()
    {
        // GetComponents collects all Whackables on that object, not only the referenced one.
        Whackable[] all = toWhack.GetComponents<Whackable>();
        foreach(Whackable w in all)
        {
            if (!w.enabled)
                w.enabled = true;
            w.Whack(Whackable.WhackType.CUTSCENE, gameObject);
        }
            
    }
}
