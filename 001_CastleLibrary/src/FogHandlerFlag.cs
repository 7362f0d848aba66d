/*
 * While the save flag is on, color blends from colorOff toward colorOn by the area's fog gradient,
 * but density jumps straight to densityOn; otherwise both stay at their off values.
 */
using UnityEngine;

public class FogHandlerFlag : FogHandler {
    public Color colorOff, colorOn;
    [Range(0f, 1f)]
    public float densityOff, densityOn;
    public string flag;

    public override Color GetColor() {
        float gradient = GlobalHub.Instance.GetArea().GetFogGradient();
        if(GlobalHub.Instance.GetSave().GetFlag(flag).On())
            return Color.Lerp(colorOff, colorOn, gradient);
        return colorOff;
    }

    public override float GetDensity() {
        if(!GlobalHub.Instance.GetSave().GetFlag(flag).On())
            return densityOff;
        return densityOn;
    }
}
