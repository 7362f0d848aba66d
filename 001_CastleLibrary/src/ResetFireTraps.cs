/*
 * Activate calls Activate on every FireTrap found in the scene; the two state loaders do nothing.
 */
using UnityEngine;

public class ResetFireTraps : Activation
{
    public override void Activate()
    {
        foreach(FireTrap ft in FindObjectsOfType<FireTrap>())
        {
            ft.Activate();
        }
    }

    protected override void LoadStateA()
    {
    }

    protected override void LoadStateB()
    {
    }
}
