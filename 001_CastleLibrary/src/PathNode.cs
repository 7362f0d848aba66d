using UnityEngine;

/// <summary>
/// A point on a Path, placed as a child of it.
/// </summary>
public class PathNode : MonoBehaviour
{
    // Units per second along the segment that starts at this node.
    public float speed = 4;
}
