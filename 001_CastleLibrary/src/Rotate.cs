using UnityEngine;

/// <summary>
/// Spins the object about axis; scaled time, so it stops while the game is paused.
/// </summary>
public class Rotate : MonoBehaviour
{
    public float speed;
    public Vector3 axis = new Vector3(0, 1, 0);

    void Update()
    {
        transform.Rotate(axis, speed * Time.deltaTime);
    }
}
