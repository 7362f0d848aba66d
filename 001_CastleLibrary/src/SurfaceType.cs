/*
 * Tags an object with one of four surface kinds; it has no behavior.
 */
using UnityEngine;

public class SurfaceType : MonoBehaviour
{
    public enum Surface { NORMAL, SLIPPERY, STICKY, IMPOSSIBLE};
    public Surface type;
}
