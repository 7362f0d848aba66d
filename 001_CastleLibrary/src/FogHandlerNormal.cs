/*
 * Fog with a fixed color and density set in the inspector.
 */
using UnityEngine;

public class FogHandlerNormal : FogHandler {
    public Color color;
    [Range(0f, 1f)]
    public float density;
    
    public override Color GetColor() {
        return color;
    }

    public override float GetDensity() {
        return density;
    }
}
