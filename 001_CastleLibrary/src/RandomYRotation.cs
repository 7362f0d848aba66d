/*
 * Sets a random world yaw between 0 and 360 degrees on Start and on every enable, which discards
 * any X or Z tilt.
 */
using UnityEngine;

public class RandomYRotation : MonoBehaviour
{
    void Start()
    {
        Rotate();
    }

    void OnEnable()
    {
        Rotate();
    }

    private void Rotate()
    {
        Vector3 eulerRot = new Vector3(0, Random.value * 360, 0);
        transform.rotation = Quaternion.Euler(eulerRot);
    }
}
