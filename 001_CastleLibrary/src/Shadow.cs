/*
 * Each frame, places a shadow on the first Default-layer surface below its owner, ignoring trigger
 * colliders. If nothing is found within range, the shadow keeps its last position.
 */
using UnityEngine;

public class Shadow : MonoBehaviour
{
    public float range = 100;
    public float upwardDistance = 0.16f;
    public GameObject owner;

    void Update()
    {
        Vector3 pos = owner.transform.position;
        // Starting the ray upwardDistance above the owner means it still finds ground that is
        // level with the owner's feet.
        pos.y += upwardDistance;

        RaycastHit hit;

        Physics.Raycast(new Ray(pos, Vector3.down), out hit, range, 1 << LayerMask.NameToLayer("Default"), QueryTriggerInteraction.Ignore);

        if(hit.collider != null)
        {
            Vector3 newPos = owner.transform.position;
            newPos.y = hit.point.y + upwardDistance;
            transform.position = newPos;
        }
    }
}
