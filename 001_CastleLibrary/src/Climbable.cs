/*
 * Marks an object as climbable, of the normal or the slippery kind.
 */
using UnityEngine;

public class Climbable : MonoBehaviour
{
    public enum ClimbType { NORMAL, SLIPPERY };
    public ClimbType climbType;
}
