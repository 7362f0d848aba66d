/*
 * Any collision with this object destroys its parent object.
 */
using UnityEngine;

public class PlantTop : MonoBehaviour
{
    public void OnCollisionEnter(Collision other)
    {
        Destroy(transform.parent.gameObject);     
    }
}
