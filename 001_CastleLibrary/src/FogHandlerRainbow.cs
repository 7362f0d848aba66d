/*
 * Cycles the fog color with absolute sine and cosine of time, and all four channels are scaled by
 * mod, so alpha equals mod; with speed 1, blue matches red.
 */
using UnityEngine;

public class FogHandlerRainbow : FogHandler {

    public float speed = 1f, mod = .5f;
    public float density;

    public void Update() {
        
    }

    public override Color GetColor() {
        return mod * new Color(Mathf.Abs(Mathf.Sin(Time.time * speed)),
            Mathf.Abs(Mathf.Cos(Time.time * speed)),
            Mathf.Abs(Mathf.Sin((Mathf.PI + Time.time) * speed)));
    }

    public override float GetDensity() {
        return density;
    }
}
