/*
 * Blends fog from the bottom values to the top values by the gameplay camera's height. With bottom
 * 0 and top 10, a camera at y 5 gives the midpoint; heights outside that range clamp to the ends.
 */
using UnityEngine;

public class FogHandlerDepth : FogHandler {
    
    public Color colorTop, colorBottom;
    [Range(0f, 1f)]
    public float densityTop, densityBottom;
    public float top, bottom;

    public override Color GetColor() {
        return Color.Lerp(colorBottom, colorTop, GetDistance());
    }
    public override float GetDensity() {
        return Mathf.Lerp(densityBottom, densityTop, GetDistance());
    }

    private float GetDistance() {
        return Mathf.Clamp((GlobalHub.Instance.gCam.transform.position.y - bottom)/(top - bottom), 0f, 1f);
    }
}
