/*
 * Fades the mesh's vertex colors toward toColor over duration counts after Activate, keeping each
 * vertex's original alpha; loading state B turns the fade on without restarting the timer.
 */
using UnityEngine;

public class ChangeColor : ChangeVertexShading
{
    public Color toColor = new Color(0.12f, 0.18f, 0.2f, 1f);
    public int duration = 30;
    Timer dur = new Timer(0);
    bool active;

    // Update is called once per frame
    void Update()
    {
        if (active && dur.Active())
        {
            float percent = dur.GetPercent();
            for (int i = 0; i < originalColors.Length; i++)
            {
                // Each vertex keeps its original alpha while its color fades toward toColor.
                byte b = originalColors[i].a;
                colors[i] = Color32.Lerp(originalColors[i], toColor, percent);
                colors[i].a = b;
            }

            mesh.SetColors(colors);
        }
        // The timer advances after the colors are written, so the first frame after Activate uses
        // the timer's starting percent.
        dur.Update();
    }

    public override void Activate()
    {
        active = true;
        dur = new Timer(duration);
        dur.Reset();
    }

    protected override void LoadStateA()
    {
        
    }

    protected override void LoadStateB()
    {
        active = true;
        dur.EndAfter(1.0f);
    }
}
