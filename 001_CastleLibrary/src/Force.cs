/*
 * Describes a force area. GetForce returns the fixed force, or, with pullTowardSource, a vector
 * from the player toward this object with the force's magnitude. That vector is scaled down inside
 * one unit: at distance 0.4 it is 40% of full strength.
 */
using UnityEngine;

public class Force : MonoBehaviour
{
    public Vector3 force;
    public bool set;
    public bool regainFlight = true;
    public bool makeWindSound = true;
    public bool whirlpool;
    public bool ignoreHover;
    public bool pullTowardSource;
    public bool groundOnly;

    public Vector3 GetForce()
    {
        if (pullTowardSource)
        {
            Vector3 dir = transform.position - GlobalHub.Instance.GetPlayer().transform.position;
            float m = 1 - Mathf.Max((1 - dir.magnitude), 0);
            dir = dir.normalized * force.magnitude * m;
            return dir;
        }
        return force;
    }
}
