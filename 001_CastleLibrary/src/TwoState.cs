/*
 * Base for objects with two looks chosen from save flags. SetState loads state B when InStateB is
 * true and state A otherwise, and subclasses supply both loaders. SetFlag only turns the main flag
 * on; it does not reapply the state.
 */
using UnityEngine;

//Keep this abstract, require filling out of function
public abstract class TwoState : MonoBehaviour
{
    public string flag = "TODO_SET";
    public string[] additionalFlags;
    public string[] negativeFlags;

    public void SetState()
    {
        if (InStateB())
        {
            LoadStateB();
        }
        else
        {
            LoadStateA();
        }
    }

    public void SetFlag()
    {
        GlobalHub.Instance.GetSave().SetFlag(flag, true);
    }

    /// <summary>
    /// State B needs the main flag on, every additional flag on and every negative flag off; null
    /// or empty arrays are skipped. Example: with the flag on, additional X on and negative Y on,
    /// the result is state A.
    /// </summary>
    protected virtual bool InStateB()
    {
        bool result = GlobalHub.Instance.GetSave().GetFlag(flag).On();

        if (additionalFlags != null && additionalFlags.Length != 0)
        {
            for (int i = 0; i < additionalFlags.Length; i++)
            {
                result = result && GlobalHub.Instance.GetSave().GetFlag(additionalFlags[i]).On();
            }
        }

        if (negativeFlags != null && negativeFlags.Length != 0)
        {
            for (int i = 0; i < negativeFlags.Length; i++)
            {
                result = result && !GlobalHub.Instance.GetSave().GetFlag(negativeFlags[i]).On();
            }
        }

        return result;
    }

    protected abstract void LoadStateA();

    protected abstract void LoadStateB();
}
