/*
 * Base for components that supply the current fog color and density.
 */
using UnityEngine;

public abstract class FogHandler : MonoBehaviour {
    public abstract Color GetColor();
    public abstract float GetDensity();
}
