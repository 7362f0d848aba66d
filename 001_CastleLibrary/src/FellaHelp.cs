/*
 * Activation with two looks: state A plays IdleFinale, state B plays HoverLoop; Activate marks it
 * activated and switches straight to state B.
 */
using UnityEngine;

public class FellaHelp : Activation {
    public override void Activate() {
        activated = true;
        LoadStateB();
    }

    protected override void LoadStateA() {
        GetComponentInChildren<Animator>().Play("IdleFinale");
    }

    protected override void LoadStateB() {
        GetComponentInChildren<Animator>().Play("HoverLoop");
    }
}
