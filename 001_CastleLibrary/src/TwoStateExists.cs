/*
 * State B shows the object when flagOnExists is true, and state A does the reverse.
 */
using UnityEngine;
public class TwoStateExists : TwoState
{
    public bool flagOnExists;

    protected override void LoadStateA()
    {
        gameObject.SetActive(!flagOnExists);
    }

    protected override void LoadStateB()
    {
        gameObject.SetActive(flagOnExists);
    }
}
