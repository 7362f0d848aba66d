/*
 * Holds a reference point, distance and midair flag; it has no behavior.
 */
using UnityEngine;

public class CameraTrigger : MonoBehaviour
{
    public GameObject referencePoint;
    public float distance;
    public bool worksInMidair;
}
