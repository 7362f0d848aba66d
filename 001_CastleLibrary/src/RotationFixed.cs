/*
 * Pins its world rotation every frame to the identity or to its rotation at Awake, so turning the
 * parent doesn't rotate it.
 */
using UnityEngine;

public class RotationFixed : MonoBehaviour
{
    Quaternion rot;
    public bool setToZero;
    
    private void Awake()
    {
        if (setToZero)
        {
            rot = Quaternion.identity;
        } else
        {
            rot = transform.rotation;
        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.rotation = rot;
    }
}
