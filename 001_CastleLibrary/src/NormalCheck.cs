/*
 * Records the normal of the first contact with a solid collider on the named layer, and keeps
 * pointing straight up until such a contact occurs.
 */
using UnityEngine;

public class NormalCheck : MonoBehaviour
{
    public string layerName = "Default";

    private LayerMask groundLayer;
    public Vector3 hitNormal = new Vector3(0f, 1f, 0f);

    void Start()
    {
        groundLayer = LayerMask.NameToLayer(layerName);
    }

    void OnCollisionStay(Collision other)
    {
        if (IsValid(other.gameObject))
        {
            hitNormal = other.GetContact(0).normal;
        }
    }

    private bool IsValid(GameObject go)
    {
        // Compares the raw layer index, not a bit mask, and ignores trigger colliders.
        return go.layer == groundLayer && !go.GetComponent<Collider>().isTrigger;
    }
}
