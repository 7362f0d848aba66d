/*
 * Fog that follows the drowning water's progression, blending from the A values to the B values,
 * and switches to fixed safe values whenever the save flag is on.
 */
using UnityEngine;

public class FogHandlerDrown : FogHandler {
    public string flag = "FELLA_DROWN1";
    public Color colorA, colorB, colorSafe;
    public float densityA, densityB, densitySafe;
    public DrownWater drownWater;

    public override Color GetColor() {
        if(GlobalHub.Instance.GetSave().GetFlag(flag).On())
            return colorSafe;
        return Color.Lerp(colorA, colorB, drownWater.GetProgression());
    }

    public override float GetDensity() {
        if(GlobalHub.Instance.GetSave().GetFlag(flag).On())
            return densitySafe;
        return Mathf.Lerp(densityA, densityB, drownWater.GetProgression());
    }
}
