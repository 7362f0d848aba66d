/// <summary>
/// Base for switchable objects; InStateB counts it in state B when activated is set or the base
/// reports B.
/// </summary>
public abstract class Activation : TwoState
{
    public bool activated;
    public abstract void Activate();
    virtual public void Deactivate() { }
    protected override bool InStateB()
    {
        bool state = base.InStateB();
        return activated | state;
    }
    public bool IsActivated()
    {
        return activated;
    }
}
