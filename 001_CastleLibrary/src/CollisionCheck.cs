/*
 * Each frame, tests whether a box matching this collider's bounds overlaps anything on the named
 * layer, and caches the answer for IsColliding.
 */
using UnityEngine;

public class CollisionCheck : MonoBehaviour
{
    public string layerName = "Default";
    private bool colliding;
    private LayerMask collisionLayer;
    private Collider collide;

    void Start()
    {
        collisionLayer = LayerMask.NameToLayer(layerName);
        collide = GetComponent<Collider>();
    }

    void Update()
    {
        // NameToLayer gives a layer index, so it is shifted into a one-bit mask.
        colliding = Physics.CheckBox(collide.bounds.center, collide.bounds.size / 2f, transform.rotation, 1 << (int)collisionLayer);
    }

    public bool IsColliding()
    {
        return colliding;
    }
}
