/*
 * Data-only component marking water as mucky and setting whether paddling is allowed.
 */
using UnityEngine;

public class WaterModifier : MonoBehaviour
{
    public bool mucky;
    public bool allowPaddle = true;
}
