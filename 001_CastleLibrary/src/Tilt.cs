/*
 * Rocks the object about axis, around its starting local rotation, following a sine wave.
 */
using UnityEngine;

public class Tilt : MonoBehaviour
{
    public float range = 15f;
    public float speed = 1f;
    public float offset;
    public Vector3 axis;

    private Quaternion rotationOriginal;

    void Start()
    {
        rotationOriginal = transform.localRotation;
    }

    void Update()
    {
        // val lies in -1..1, so the angle swings between -range and +range degrees; offset shifts
        // the phase in seconds.
        float val = Mathf.Sin(speed * (offset + Time.time));
        Quaternion rot = rotationOriginal;
        rot *= Quaternion.AngleAxis(range * val, axis);
        transform.localRotation = rot;
    }
}
