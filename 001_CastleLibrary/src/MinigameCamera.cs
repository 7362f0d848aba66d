/*
 * Keeps the camera at a fixed offset from the average position of the FellaPlayable objects found
 * at start, easing toward it and looking at it.
 */
using UnityEngine;

public class MinigameCamera : MonoBehaviour
{
    public Vector3 distance;
    public float adjustmentSpeed;
    FellaPlayable[] fellas;
    void Start()
    {
        fellas = FindObjectsOfType<FellaPlayable>();
    }
    void Update()
    {
        Vector3 targetPosition = new Vector3();
        foreach (FellaPlayable f in fellas)
        {
            // Dividing each position by the count sums to the mean; with no fellas the target
            // stays at the origin.
            targetPosition += f.transform.position / fellas.Length;
        }
        transform.position = distance + Vector3.Lerp(transform.position - distance, targetPosition, adjustmentSpeed * Time.deltaTime);
        transform.LookAt(targetPosition);
    }
}
