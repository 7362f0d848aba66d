/*
 * Animates an object around its starting local transform. It bobs up and down by range, turns
 * about y at 128 degrees per second for each unit of speed, and squashes and stretches four times
 * slower than it bobs. At the sine's peak, x and z scale by 1.15 while y scales by 0.85.
 */
using UnityEngine;

public class Hover : MonoBehaviour
{
    public float speed = 0.6f;
    public float range = 0.1f;

    private Vector3 startPosition;
    private Vector3 startScale;

    private void Start()
    {
        startPosition = transform.localPosition;
        startScale = transform.localScale;
    }

    private void Update()
    {
        Vector3 newPosition = startPosition;
        newPosition.y = startPosition.y + range * Mathf.Cos(Time.time * speed * 4);
        transform.localPosition = newPosition;

        Vector3 rotation = transform.localRotation.eulerAngles;
        rotation.y = rotation.y + Time.deltaTime * speed * 128;
        transform.localRotation = Quaternion.Euler(rotation);

        // Vertical squishing/stretching
        float change = 0.25f * Mathf.Sin(Time.time * speed);
        Vector3 newScale = new Vector3(0.9f + change, 1.1f - change, 0.9f + change);
        transform.localScale = Vector3.Scale(newScale, startScale);
    }
}
