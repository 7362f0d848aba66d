/*
 * Drop lets the rigidbody move while its rotation stays frozen.
 */
using UnityEngine;

public class Fruit : MonoBehaviour
{
    public void Drop()
    {
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation;
    }
}
