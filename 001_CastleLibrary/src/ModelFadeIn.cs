/*
 * Fades the _Tint alpha of its renderers in or out over duration when activated; lookAtChildren
 * widens this to child renderers. Awake either starts the fade or sets the starting alpha. The
 * load states jump straight to one end or the other.
 */
using UnityEngine;

public class ModelFadeIn : Activation
{
    private Timer alphaTimer = new Timer(60);
    public int duration = 60;
    public bool appear = true;
    public bool lookAtChildren;
    public bool activateAtStart;
    public void Awake()
    {
        // Rebuilt here so the inspector's duration replaces the 60 default.
        alphaTimer = new Timer(duration);
        if (activateAtStart)
        {
            // Starting at once gives a visible fade as soon as the object awakes.
            Activate();
        }
        else
        {
            SetAlpha(appear ? 0 : 1);
        }
    }
    public void Update()
    {
        // Alpha is read before the timer advances, so each update shows the progress from before
        // this tick.
        float a;
        if (appear)
        {
            a = alphaTimer.GetPercent();
        }
        else
        {
            a = 1 - alphaTimer.GetPercent();
        }
        alphaTimer.Update();
        // Nothing is written once the timer stops, so the last alpha set stays.
        if (alphaTimer.Active())
        {
            SetAlpha(a);
        }
    }
    override public void Activate()
    {
        alphaTimer.Reset();
        // Sets the start alpha at once: 0 when appearing, 1 when disappearing.
        SetAlpha(appear ? 0 : 1);
    }
    private void SetAlpha(float a)
    {
        Renderer[] renderers;
        if (lookAtChildren)
            renderers = GetComponentsInChildren<Renderer>();
        else
            renderers = GetComponents<Renderer>();
        foreach (Renderer r in renderers)
        {
            foreach (Material m in r.materials)
            {
                try
                {
                    // Only alpha changes; the tint's colour channels are kept.
                    Color c = m.GetColor("_Tint");
                    c.a = a;
                    m.SetColor("_Tint", c);
                }
                catch (System.Exception e)
                {
                    // Errors are logged per material, so the other materials are still updated.
                    Debug.LogError(e, this);
                }
            }
        }
    }
    /// <summary>
    /// Load states jump straight to their state's alpha without fading: A the alpha before the fade,
    /// B the alpha after it.
    /// </summary>
    protected override void LoadStateA()
    {
        alphaTimer.End();
        SetAlpha(appear ? 0 : 1);
    }
    protected override void LoadStateB()
    {
        alphaTimer.End();
        SetAlpha(appear ? 1 : 0);
    }
}
