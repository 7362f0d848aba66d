/*
 * A tint with a density multiplier and a per-frame blend weight that FogUpdater writes and then
 * reads.
 */
using UnityEngine;

public class FogNode : Tint {
    public float densityMod = 1f;
    private float strength;
    public void SetStrength(float strength) {
        this.strength = strength;
    }

    public float GetStrength() {
        return strength;
    }
}
