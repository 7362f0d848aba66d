/*
 * Marks a deadly object with a kind of death; NORMAL has the same value as WOUND.
 */
using UnityEngine;

public class Kill : MonoBehaviour
{
    public enum KillType { FALL, WOUND, DROWN, NORMAL = WOUND};
    public KillType type;
}
