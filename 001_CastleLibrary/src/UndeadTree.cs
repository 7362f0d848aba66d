/*
 * Two-state tree whose leaves are hidden in state A and shown in state B.
 */
using UnityEngine;
using UnityEngine.Localization;

public class UndeadTree : TwoState
{
    public GameObject leaves;
    public LocalizedString dryText;
    public LocalizedString wetText;

    protected override void LoadStateA()
    {
        leaves.SetActive(false);
    }

    protected override void LoadStateB()
    {
        leaves.SetActive(true);
    }
}
