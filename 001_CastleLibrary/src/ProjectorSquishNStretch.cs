/*
 * Keeps a Projector's orthographic size in step with this object's X scale. Expand briefly widens
 * that size and shortens the far clip plane, both measured from the values the projector had at
 * Start.
 */
using UnityEngine;

public class ProjectorSquishNStretch : SquishNStretch
{
    private Timer expandTimer = new Timer(15);
    private float baseOrthSize;
    private float baseFarClipPlane;

    void Start()
    {
        base.Start();
        baseOrthSize = GetComponent<Projector>().orthographicSize;
        baseFarClipPlane = GetComponent<Projector>().farClipPlane;
        
    }

    void Update()
    {
        base.Update();
        expandTimer.Update();
        // Example: at GetPercent() 0.5 the size is base × scale.x × 1.5 and the far clip is half
        // its Start value; while the timer is inactive both factors are 1.
        float expandMod = expandTimer.Active() ? 1 + expandTimer.GetPercent() : 1;
        GetComponent<Projector>().orthographicSize = baseOrthSize * transform.localScale.x * expandMod;

        float fClipMod = expandTimer.Active() ? 1 - expandTimer.GetPercent() : 1;
        GetComponent<Projector>().farClipPlane = baseFarClipPlane * fClipMod;
    }

    public void Expand()
    {
        expandTimer.Reset();
    }
}
