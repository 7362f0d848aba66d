/*
 * Pushes the player horizontally back toward this object when they are at or below minHeight and
 * farther than minDistance away. The distance is measured as the x distance plus the z distance.
 */
using UnityEngine;

public class WaterKeepInForce : MonoBehaviour
{
    public float minDistance = 120f;
    public float forceStrength = 0.025f;
    public float maxStrength = 12f;
    public float minHeight = float.MinValue;

    void Update()
    {
        if (GlobalHub.Instance.player.transform.position.y > minHeight)
        {
            return;
        }
        float xDist = Mathf.Abs(transform.position.x - GlobalHub.Instance.player.transform.position.x);
        float zDist = Mathf.Abs(transform.position.z - GlobalHub.Instance.player.transform.position.z);
        float totalDist = xDist + zDist;

        // Find force strength
        Vector3 force = transform.position - GlobalHub.Instance.player.transform.position;
        // Flattened so that the push has no vertical part.
        force.y = 0f;

        if (totalDist > minDistance)
        {
            // Strength grows linearly past minDistance and is then capped; for example, 220 away
            // with the defaults gives (220 − 120) × 0.025 = 2.5.
            float strength = (totalDist - minDistance) * forceStrength;
            strength = Mathf.Clamp(strength, 0f, maxStrength);
            force = force.normalized;
            force *= strength;

            GlobalHub.Instance.player.AddStoredVelocity(force, true);
        }
    }
}
